/*
 * Shows a button's on and off state by switching a sprite between its normal and highlight names.
 */
using UnityEngine;

public class UIButtonEffect : MonoBehaviour
{
    [SerializeField]
    private UISprite uiSprite;
    [SerializeField]
    private string spriteName_normal;

    /// <summary>
    /// Public, unlike the normal name, so other scripts can change it.
    /// </summary>
    public string spriteName_highlight;

    public void SetButtonState_On()
    {
        uiSprite.spriteName = spriteName_highlight;
    }

    public void SetButtonState_Off()
    {
        uiSprite.spriteName = spriteName_normal;
    }
}
