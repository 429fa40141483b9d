/*
 * Fades this object's AudioSource volume up or down each frame at one unit per second. A flag per
 * direction makes a repeat request ignored while a fade runs. Starting either fade stops the
 * other, and a finished fade down can destroy the object.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour 
{
    AudioSource myAudioSource;
    bool isVolumeUping;
    bool isVolumeDowning;
    IEnumerator volumeUpCoroutine;
    IEnumerator volumeDownCoroutine;
    void Awake()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    public void VolumeUpToMax(float maxVolume)
    {
        if (!isVolumeUping)
            StartCoroutine(volumeUpCoroutine = VolumeUpToMax2(maxVolume));
    }

    public void VolumeDownToMin(float minVolume,bool finishedToDestroy)
    {
        if (!isVolumeDowning)
            StartCoroutine(volumeDownCoroutine = VolumeDownToMin2(minVolume, finishedToDestroy));
    }

    IEnumerator VolumeUpToMax2(float maxVolume)
    {
        if (isVolumeDowning)
        {
            StopCoroutine(volumeDownCoroutine);
            isVolumeDowning = false;
        }

        // One volume unit per second: from 0 to a max of 1 takes about one second of frames.
        float changeVolumeStep = 1;

        float volume = myAudioSource.volume;
        isVolumeUping = true;
        while (volume < maxVolume)
        {
            volume += Time.deltaTime * changeVolumeStep;
            volume = volume > maxVolume ? maxVolume : volume;
            myAudioSource.volume = volume;
            yield return null;
        }
        isVolumeUping = false;
    }

    IEnumerator VolumeDownToMin2(float minVolume, bool finishedToDestroy)
    {
        if (isVolumeUping)
        {
            StopCoroutine(volumeUpCoroutine);
            isVolumeUping = false;
        }

        float changeVolumeStep = 1;

        float volume = myAudioSource.volume;
        isVolumeDowning = true;
        while (volume > minVolume)
        {
            volume -= Time.deltaTime * changeVolumeStep;
            // The clamp stops the last step at minVolume, which also ends the loop.
            volume = volume < minVolume ? minVolume : volume;
            myAudioSource.volume = volume;
            yield return null;
        }
        isVolumeDowning = false;
        if(finishedToDestroy)
            Destroy(this.gameObject);
    }
}
