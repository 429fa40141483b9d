/*
 * Reads and writes the player's saved progress through PlayerPrefs keys. When a key is missing it
 * uses defaults: no money, best place 100, car index 0, only the first of 22 cars owned, and the
 * tutorial not finished.
 */
using UnityEngine;

public static class PlayerInformation
{
    public const int carCount = 22;

    public static int Money
    {
        get { return PlayerPrefs.GetInt("Money", 0); }
        set { PlayerPrefs.SetInt("Money", value); }
    }

    public static int theBestSurviveScore
    {
        get { return PlayerPrefs.GetInt("TheBestSurviveScore", 100); }
        set { PlayerPrefs.SetInt("TheBestSurviveScore", value); }
    }

    public static int usingCarIndex
    {
        get { return PlayerPrefs.GetInt("UsingCarIndex", 0); }
    }

    public static string ownCars
    {
        // Ownership is one character per car, with '1' meaning owned. The default is "1" followed
        // by 21 zeros, so only car 0 is owned.
        get { return PlayerPrefs.GetString("OwnCars", "1".PadRight(carCount, '0')); }
    }

    public static bool wasTutorialFinished
    {
        get { return PlayerPrefs.GetInt("TutorialFinished", 0) == 1; }
    }

    /// <summary>
    /// The index must be 0 to carCount - 1 for a string of the default length.
    /// </summary>
    public static void BuyCar(int index)
    {
        char[] cars = ownCars.ToCharArray();
        cars[index] = '1';
        PlayerPrefs.SetString("OwnCars", new string(cars));
    }

    public static void ChooseCar(int index, int color)
    {
        PlayerPrefs.SetInt("UsingCarIndex", index);
        PlayerPrefs.SetInt("UsingCarColor", color);
    }

    public static void TutorialFinish()
    {
        PlayerPrefs.SetInt("TutorialFinished", 1);
    }
}
