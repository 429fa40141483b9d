/*
 * On the first launch, sets Localization.language from the device language: any Chinese variant
 * gets 简体中文 and every other language gets English. A PlayerPrefs flag is then saved so later
 * launches skip this choice.
 */
using UnityEngine;

public class ChooseSystemLanguage : MonoBehaviour
{

    private void Awake()
    {
        SetLanguage();
    }

    private void SetLanguage()
    {
        // GetInt returns 0 when the key has never been saved, which marks the first launch.
        if (PlayerPrefs.GetInt("SetLanguageOnce") == 0)
        {
            SystemLanguage _systemLanguage = Application.systemLanguage;

            switch (_systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    Localization.language = "简体中文";
                    PlayerPrefs.SetInt("SetLanguageOnce", 1);
                    break;

                default:
                    Localization.language = "English";
                    PlayerPrefs.SetInt("SetLanguageOnce", 1);
                    break;
            }
            
        }
    }
}
