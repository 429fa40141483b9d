/*
 * Static helpers that play a clip by creating a temporary GameObject with its own AudioSource,
 * setting min distance, volume and pitch, and starting playback at once. The one-shot variants
 * destroy that object after clip.length seconds. The loop variant leaves destruction to the
 * caller, who must destroy the returned source's GameObject to stop it. Child variants parent the
 * object to the given transform so the sound follows it.
 */
using UnityEngine;
/// <summary>
///所有物体共用的声音播放工具
/// </summary>
public class AudioManager : MonoBehaviour {


	/// <summary>
	/// 在指定位置播放声音
	///</summary>
	public static AudioSource PlayAudioClip_OneShot(AudioClip clip, Vector3 position, float minDistance, float volume, float pitch = 1) 
    {
		GameObject gameObject = new GameObject("One shot audio");
		gameObject.transform.position = position;
        AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.minDistance = minDistance;
		source.volume = volume;
        source.pitch = pitch;
        source.Play();
		// The lifetime equals the clip length in seconds, so the returned source goes away once
		// the clip ends.
		Destroy(gameObject, clip.length);
		return source;
	}

    /// <summary>
    /// 指定物体作为子物体播放声音，如果指定物体有运动行为的话，播放的声音就会伴随着父物体一起运动
    ///</summary>
    public static AudioSource PlayAudioClip_OneShotAsChild(AudioClip clip, Transform father, float minDistance, float volume, float pitch = 1)
    {
        GameObject gameObject = new GameObject("One shot audio");
        gameObject.transform.position = father.position;
        // The position is copied first, so the child sits at the parent's origin.
        gameObject.transform.parent = father;
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.minDistance = minDistance;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        Destroy(gameObject, clip.length);
        return source;
    }



    public static AudioSource PlayAudioClip_LoopAsChild(AudioClip clip, Transform father, float minDistance, float volume, float pitch = 1)
    {
        GameObject gameObject = new GameObject("One shot audio");
        gameObject.transform.position = father.position;
        gameObject.transform.parent = father;
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.minDistance = minDistance;
        source.volume = volume;
        source.pitch = pitch;
        // It loops with no scheduled Destroy, so this source lives until the caller or its parent
        // destroys it.
        source.loop = true;
        source.Play();
        return source;
    }
}
