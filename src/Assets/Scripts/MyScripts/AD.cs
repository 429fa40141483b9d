/*
 * Wraps Unity Ads and the Google Mobile Ad plugin. Start initializes both, and WatchVideo shows a
 * rewarded Unity video or a Google interstitial and runs the stored callback as the reward. Other
 * methods report readiness, manage a single bottom banner and keep a play-once flag in
 * PlayerPrefs. After each interstitial, the next one is loaded 5 seconds later through Invoke.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Advertisements;

public class AD : MonoBehaviour
{
    Action CallBack;

    GoogleMobileAdBanner googleMobileAdBanner;
    string gameID = "YOUR_UNITY_ADS_GAME_ID";


    void Start()
    {
        Advertisement.Initialize(gameID, false);


        if (!GoogleMobileAd.IsInited)
        {
			GoogleMobileAd.Init();
			GoogleMobileAd.SetGender(GoogleGender.Male);
			GoogleMobileAd.AddKeyword("game");
			GoogleMobileAd.LoadInterstitialAd();
		}
    }





    public void CreateAdBanner()
    {
        // The banner is created only once the play-once flag is set, and only if none exists.
        if (IsPlayOnce())
        {
            Debug.Log("SetPlayOnce()");

            if (googleMobileAdBanner == null)
            {
                Debug.Log("if(googleMobileAdBanner == null){");
                googleMobileAdBanner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
            }
        }
    }


    public void DestroyBanner()
    {
        if (googleMobileAdBanner != null)
        {
            GoogleMobileAd.DestroyBanner(googleMobileAdBanner.id);
            googleMobileAdBanner = null;
        }
    }




    public void SetPlayOnce(bool b)
    {
		int i = b ? 1 : 0;
		PlayerPrefs.SetInt("Ponce", i);
		PlayerPrefs.Save();
    }




    public bool IsPlayOnce()
    {
		// GetInt returns 0 for a missing key, so this reads false until SetPlayOnce(true) has run.
		int i = PlayerPrefs.GetInt("Ponce");
        return i == 0 ? false : true;
    }




    public void WatchVideo(int adIndex, Action callBack)
    {
        // The callback is kept for AdCallbackhandler. An adIndex other than 1 or 2, or an ad that
        // is not ready, shows nothing and never calls it.
        this.CallBack = callBack;

        //ad 1 is Unity Ads
        if (adIndex == 1 && HasUnityAD())
        {
            string zoneId = "rewardedVideoZone";
	        if (string.Equals (zoneId, string.Empty))
		        zoneId = null;
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackhandler;
            if (Advertisement.isReady(zoneId))
                Advertisement.Show(zoneId, options);
		}
        //ad 2 is Google Ad
        else if (adIndex == 2 && HasGoogleAD())
        {
            GoogleMobileAd.ShowInterstitialAd();
            // The Google reward is given as soon as ShowInterstitialAd returns, without waiting
            // for the ad to close.
            CallBack();
            Invoke("LoadInterstitialAd", 5f);
        }
    }





    public void WatchVideo_CanCancel()
    {
        if (HasUnityAD())
        {
            string zoneId = "defaultZone";
            if (string.Equals(zoneId, string.Empty))
                zoneId = null;
            // This checks the default zone, not the rewarded zone that HasUnityAD tests.
            if (Advertisement.isReady(zoneId))
                Advertisement.Show(zoneId, null);
        }
        else if (HasGoogleAD())
        {
            GoogleMobileAd.ShowInterstitialAd();
            Invoke("LoadInterstitialAd", 5f);
        }
    }


    public bool HasUnityAD()
    {
        string zoneId = "rewardedVideoZone";
        if (Advertisement.isReady(zoneId))
            return true;
        return false;
    }

	public bool HasGoogleAD()
	{
		if (!GoogleMobileAd.IsInterstitialReady)
			return false;
		return true;
	}

    public bool HasUnityAndGoogleAD()
    {
		string zoneId = "rewardedVideoZone";
		// Returns true when either network is ready.
		if (!Advertisement.isReady(zoneId) && !GoogleMobileAd.IsInterstitialReady)
			return false;
		return true;
    }



	void AdCallbackhandler(ShowResult result)
	{
        

		switch (result)
		{
		case ShowResult.Finished:
            // Only a finished Unity video grants the reward; skipped and failed results just log.
            CallBack();
			Debug.Log("Ad Finished. Rewarding player...");
			break;
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			break;
		}
	}




	IEnumerator WaitForAd()
	{
		// Freezes game time while a Unity ad shows and then restores the previous time scale; the
		// first yield lets the ad start before isShowing is polled.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;

	}



	private void LoadInterstitialAd()
	{
		GoogleMobileAd.LoadInterstitialAd();
	}



}
