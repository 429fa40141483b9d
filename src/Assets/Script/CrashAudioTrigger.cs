/*
 * Plays a one-shot crash sound when this trigger meets a collider tagged Untagged, CarBody, Lawn
 * or Desert, then ignores contacts for 0.25 seconds through isLock until Unlock clears it.
 */
using UnityEngine;

public class CrashAudioTrigger : MonoBehaviour
{
    [SerializeField]
    private AudioClip crash;

    [SerializeField]
    private float volume = 0.5f;
    [SerializeField]
    private float minDistance = 25f;

    private bool isLock;

    private void OnTriggerEnter(Collider other)
    {
        Crash(other);
    }

    private void Crash(Collider other)
    {
        if (!isLock)
        {
            switch (other.tag)
            {
                case "Untagged":
                case "CarBody":
                case "Lawn":
                case "Desert":

                    AudioManager.PlayAudioClip_OneShot(crash, transform.position, minDistance, volume, 1f);
                    // Example: two hits 0.1 seconds apart play the sound only once.
                    isLock = true;
                    Invoke("Unlock", 0.25f);
                    break;
                default:
                    break;
            }
        }
    }

    private void Unlock()
    {
        isLock = false;
    }
}
