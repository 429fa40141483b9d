using UnityEngine;

public class GameResolutionSetting : MonoBehaviour {

    private static int scaleWidth = 0;
    private static int scaleHeight;

    void Awake()
    {
        SetGameResolution();
    }

    public static void SetGameResolution()
    {
        if(scaleWidth == 0 && scaleHeight == 0)
        {
            int width = Screen.currentResolution.width;
            int height = Screen.currentResolution.height;

            int scaleW = 1280;
            int scaleH = 720;

            float sdh = (float)scaleW/(float)scaleH;
            float sd = (float)width / (float)height;

            if(sdh < sd)
            {
                scaleW = Mathf.FloorToInt(scaleH * sd);
            }
            else if(sdh > sd)
            {
                scaleH = Mathf.FloorToInt(scaleW / sd);
            }

            float cc = (float)scaleW / (float)width;

            if(cc < 1.0f)
            {
                scaleWidth = scaleW;
                scaleHeight = scaleH;
            }
        }

        if(scaleWidth > 0 && scaleHeight > 0)
        {
            if(scaleWidth % 2 == 0)
            {
                scaleWidth++;
            }
            else
            {
                scaleWidth--;
            }
            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }
    }
}
