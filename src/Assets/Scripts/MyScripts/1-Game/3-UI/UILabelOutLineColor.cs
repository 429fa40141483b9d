/*
 * Blinks a label's outline between two colors every 0.25 seconds until Stop restores the normal
 * color.
 */
using UnityEngine;

public class UILabelOutLineColor : MonoBehaviour
{
    [SerializeField]
    private UILabel uiLabel;
    [SerializeField]
    private Color normalColor = Color.black;
    [SerializeField]
    private Color flashColor = Color.red;

    public void Play()
    {
        // Cancelling first stops repeated Play calls from stacking timers.
        CancelInvoke("Flash");
        InvokeRepeating("Flash", 0, 0.25f);
    }

    public void Stop()
    {
        CancelInvoke("Flash");
        uiLabel.effectColor = normalColor;
    }

    private void Flash()
    {
        // Any color other than flashColor switches to flashColor.
        uiLabel.effectColor = uiLabel.effectColor.Equals(flashColor) ? normalColor : flashColor;
    }
}
