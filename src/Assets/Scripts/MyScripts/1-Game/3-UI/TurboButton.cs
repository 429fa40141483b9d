/*
 * Shows its own game object when Active is called.
 */
using UnityEngine;

public class TurboButton : MonoBehaviour
{
    public void Active()
    {
        gameObject.SetActive(true);
    }
}
