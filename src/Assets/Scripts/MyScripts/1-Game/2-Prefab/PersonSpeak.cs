/*
 * Plays a random clip from the list for each kind of speech on a single AudioSource, so starting a
 * new line cuts off the one already playing.
 */
using UnityEngine;

public class PersonSpeak : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip[] hurt;
    [SerializeField]
    private AudioClip[] kill;
    [SerializeField]
    private AudioClip[] normal;
    [SerializeField]
    private AudioClip[] eatSomething;

    public void PlayHurt()
    {
        Speak(hurt);
    }

    public void PlayKill()
    {
        Speak(kill);
    }

    public void PlayNormal()
    {
        Speak(normal);
    }

    public void PlayEatSomething()
    {
        Speak(eatSomething);
    }

    public void StopSpeak()
    {
        audioSource.Stop();
    }

    private void Speak(AudioClip[] clips)
    {
        // The int Range excludes the upper bound, so any clip can be chosen; each list needs at
        // least one clip.
        audioSource.clip = clips[Random.Range(0, clips.Length)];
        audioSource.Play();
    }
}
