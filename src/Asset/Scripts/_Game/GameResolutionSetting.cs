/*
 * Works out a lower render resolution once: it stretches the 1280x720 design size to the screen's
 * aspect ratio and keeps the result only if it is narrower than the native width. The stored width
 * moves by one between an even and an odd value on each call before it is applied in full screen.
 */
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

            float designAspect = (float)scaleW / scaleH;
            float screenAspect = (float)width / height;

            // Example: a 2340x1080 screen has an aspect ratio of about 2.17, which is above 1.78,
            // so the width becomes floor(720 × 2.1667) = 1560. The scale 1560/2340 ≈ 0.67 is below
            // 1, so 1560x720 is stored.
            if(designAspect < screenAspect)
            {
                scaleW = Mathf.FloorToInt(scaleH * screenAspect);
            }
            else if(designAspect > screenAspect)
            {
                scaleH = Mathf.FloorToInt(scaleW / screenAspect);
            }

            float scale = (float)scaleW / width;

            // A native 1280x720 screen gives a scale of 1, so nothing is stored and the resolution
            // is left unchanged.
            if(scale < 1.0f)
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
