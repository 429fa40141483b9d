/*
 * Plays background music at start only when the BGM option is 1; Play and Stop pass through to the
 * assigned AudioSource.
 */
using UnityEngine;

public class GameBGM : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    private void Start()
    {
        // Options are initialized before BGM is read.
        GameOptions.Initialize();
        if (GameOptions.BGM == 1)
        {
            Play();
        }
    }

    public void Play()
    {
        audioSource.Play();
    }

    public void Stop()
    {
        audioSource.Stop();
    }
}
