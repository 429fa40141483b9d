/// <summary>
/// Formats whole seconds as hh:mm:ss; for example, 3725 gives 01:02:05.
/// </summary>
public static class FormatConvetor
{
    public static string TimeFormatTo_hh_mm_ss(int second)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", second / 3600, second / 60 % 60, second % 60);
    }
}
