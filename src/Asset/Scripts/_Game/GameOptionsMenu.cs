/*
 * Handles the options panel. The shadow and music toggles flip the saved GameOptions value, apply
 * it through the quality level or GameBGM, and switch the button's visual state. The store buttons
 * open a link chosen by platform.
 */
using UnityEngine;

public class GameOptionsMenu : MonoBehaviour {

    [SerializeField] GameBGM gameBGM;
    [SerializeField] UIButtonEffect shadow_UIButtonEffect;
    [SerializeField] UIButtonEffect bgm_UIButtonEffect;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void ShadowButton()
    {
        // A value of 0 means off, so pressing the button while it is off turns the setting on. Any
        // other value turns it off.
        if(GameOptions.Shadow == 0)
        {
            OpenCloseFitShadows();
        }
        else
        {
            CloseShadows();
        }
    }

    public void OpenCloseFitShadows()
    {
        GameOptions.Shadow = 1;
        // Shadows on selects quality level 0 and shadows off selects level 2. The true argument
        // applies expensive quality changes right away.
        QualitySettings.SetQualityLevel(0,true);
        shadow_UIButtonEffect.SetButtonState_On();
    }

    public void CloseShadows()
    {
        GameOptions.Shadow = 0;
        QualitySettings.SetQualityLevel(2,true);
        shadow_UIButtonEffect.SetButtonState_Off();
    }

    public void BGMButton()
    {
        if(GameOptions.BGM == 0)
        {
            OpenBGM();
        }
        else
        {
            CloseBGM();
        }
    }

    public void OpenBGM()
    {
        GameOptions.BGM = 1;
        gameBGM.Play();
        bgm_UIButtonEffect.SetButtonState_On();
    }

    public void CloseBGM()
    {
        GameOptions.BGM = 0;
        gameBGM.Stop();
        bgm_UIButtonEffect.SetButtonState_Off();
    }

    public void MoreGames()
    {
        // Only the iPhone player gets the App Store link. Every other platform, including the
        // editor, gets the market link.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/artist/example-studio/id100000001?mt=8");
        }
        else
        {
            Application.OpenURL("market://developer?id=Example+Studio");
        }
    }

    public void GameRating()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id100000002");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.game");
        }
    }

    public void Restore()
    {
    }

}
