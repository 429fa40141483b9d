/*
 * Gives each car sound event its own method. All of them go through the private Play, which hands
 * the matching clip and this car's transform to AudioManager.PlayAudioClip_OneShotAsChild.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip engineStart;
    [SerializeField]
    private AudioClip fellIntoWater;
    [SerializeField]
    private AudioClip bubbling;
    [SerializeField]
    private AudioClip beenPoison;
    [SerializeField]
    private AudioClip explosion;
    [SerializeField]
    private AudioClip getItem;

    public void PlayerEngineStart()
    {
        Play(engineStart);
    }

    public void PlayFellIntoWater()
    {
        Play(fellIntoWater);
    }

    public void PlayBubbling()
    {
        Play(bubbling);
    }

    public void PlayBeenPoison()
    {
        Play(beenPoison);
    }

    public void PlayExplosion()
    {
        Play(explosion);
    }

    public void PlayGetItem()
    {
        Play(getItem);
    }

    /// <summary>
    /// Changing this one call changes how every car sound is played.
    /// </summary>
    private void Play(AudioClip clip)
    {
        AudioManager.PlayAudioClip_OneShotAsChild(clip, transform, 30, 1);
    }
}
