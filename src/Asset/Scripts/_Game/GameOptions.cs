/*
 * Caches game settings in static fields. Each setter writes the new value through to PlayerPrefs
 * under the matching key, and each getter returns the cached value.
 */
using UnityEngine;

public class GameOptions : MonoBehaviour {

	static bool wasInitialized ; 

	static int _gameFrameRate;	
	static int _imageQuality;	
	static int _bgm;	
	static int _soundEffect;	
	static int _shadow;

	public static void Initialize()
    {
		// The flag makes later calls do nothing, so PlayerPrefs is read once per run. Only BGM and
		// Shadow are loaded, both defaulting to 1, and the other settings stay 0 until they are
		// set.
		if (!wasInitialized ) 
        {
			wasInitialized = true;
			_bgm = PlayerPrefs.GetInt("BGM", 1);
			_shadow = PlayerPrefs.GetInt("Shadow", 1);
		}
	}


	public static int GameFrameRate
	{
		set{
            _gameFrameRate = value;
			PlayerPrefs.SetInt("GameFrameRate", _gameFrameRate);
		}
		get{
			return _gameFrameRate;
		}
	}

	public static int ImageQuality
	{
		set{
            _imageQuality = value;
			PlayerPrefs.SetInt("ImageQuality", _imageQuality);
		}
		get{
			return _imageQuality;
		}
	}

	public static int BGM
	{
		set{
            _bgm = value;
			PlayerPrefs.SetInt("BGM", _bgm);
		}
		get{
			return _bgm;
		}
	}

	public static int SoundEffect
	{
		set{
            _soundEffect = value;
			PlayerPrefs.SetInt("SoundEffect", _soundEffect);
		}
		get{
			return _soundEffect;
		}
	}

	public static int Shadow
	{
		set{
            _shadow = value;
			PlayerPrefs.SetInt("Shadow", _shadow);
		}
		get{
			return _shadow;
		}
	}
}
