/*
 * Runs the end-of-round results panel. Callers set the counts with SetSurvivor, SetKill,
 * SetGetMoney, SetTime and NewScore before calling OpenMenu, which starts three staggered count-up
 * and count-down animations. While the panel is open, CheckAD polls every second to offer a
 * rewarded video from whichever ad source is ready. A repeating CheckFreeGiftTime updates the
 * free-gift countdown from FreeGiftTimer. A finished video adds coins to PlayerInformation.Money
 * and then shows the new balance.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenu : MonoBehaviour {

    private int survivorCount;
    private int killCount;
    private int getMoneyCount;
    private bool isNewScore;

    [SerializeField] UILabel survivor_UILabel;
    [SerializeField] UILabel kill_UILabel;
    [SerializeField] UILabel getMoney_UILabel;
    [SerializeField] UILabel best_UILabel;
    [SerializeField] UILabel time_UILabel;

    [SerializeField] UILabel playerMoney_UILabel;

    [SerializeField] GameObject waterVideo;
    [SerializeField] UIButtonEffect watchVideo_UIButtonEffect;
    [SerializeField] UILabel watchVideoMoney_UILabel;

    [SerializeField] GameManager gameManager;

    [SerializeField] GameObject gameName_cn;
    [SerializeField] GameObject gameName_en;

    [SerializeField]AudioClip di_AudioClip;
    [SerializeField]AudioClip newBest_AudioClip;

    [SerializeField] GameObject newScore;

    [SerializeField] FreeGiftTimer freeGiftTimer;
    [SerializeField] UILabel getNextFreeGiftLeftTime_UILabel;
    [SerializeField] GameObject getNextFreeGiftLeftTime_WaitForTime;
    [SerializeField] GameObject getNextFreeGiftLeftTime_GetGift;

    /// <summary>
    /// The value 99 matches none of the states 0, 1 or 2, so the first check always applies one of
    /// the layouts.
    /// </summary>
    int freeGiftState = 99;

    [SerializeField] AD ad;

    /// <summary>
    /// 0 means no offer, 1 the Unity video and 2 the Google video. After a reward it becomes -1,
    /// which matches no branch in CheckAD, so the next poll restores the offer if an ad is ready.
    /// </summary>
    int adIndex;

    void Start()
    {
        // Starts right away and repeats every second for as long as the component keeps running.
        InvokeRepeating("CheckFreeGiftTime",0.0f,1.0f);
    }

    public void OpenMenu()
    {
        Reset();
        gameObject.SetActive(true);
        newScore.SetActive(false);
        best_UILabel.text = PlayerInformation.theBestSurviveScore.ToString();
        PlayAnimation();
        // The old repeat is cancelled first so that opening the panel again does not stack several
        // polling loops.
        CancelInvoke("CheckAD");
        InvokeRepeating("CheckAD", 1.0f, 1.0f);
    }

    /// <summary>
    /// Reopens the panel without replaying the result animations and without hiding the new-score
    /// badge.
    /// </summary>
    public void OpenMenu2()
    {
        Reset();
        gameObject.SetActive(true);
        CancelInvoke("CheckAD");
        InvokeRepeating("CheckAD", 1.0f, 1.0f);
    }

    public void CloseMenu()
    {
        CancelInvoke("CheckAD");
        isNewScore = false;
        gameObject.SetActive(false);
    }

    void Reset()
    {
        // The first ad check runs at once, so the video button is correct before the one-second
        // poll begins. The balance label stays hidden until a reward is paid.
        CheckAD();
        playerMoney_UILabel.gameObject.SetActive(false);
    }

    void PlayAnimation()
    {
        // The delays inside the three coroutines (0.25, 1.5 and 2.75 seconds) make the counters
        // run one after another.
        StartCoroutine("PlaySurvivorAnimation");
        StartCoroutine("PlayKillAnimation");
        StartCoroutine("PlayGetMoneyAnimation");
    }

    IEnumerator PlaySurvivorAnimation()
    {
        survivor_UILabel.text = "100";

        yield return new WaitForSeconds(0.25f);

        float nowCount = 100;
        // The speed is set so the count reaches its target in about one second. For example, a
        // target of 40 gives 60 units per second.
        float speed = (100 - survivorCount) / 1.0f;
        int oldNum = (int)nowCount; 

        TweenScale ts = survivor_UILabel.GetComponent<TweenScale>();
        while(nowCount > survivorCount)
        {
            nowCount -= Time.deltaTime * speed;
            if(nowCount < survivorCount) nowCount = survivorCount;
            // Rounding up while counting down keeps the label at 100 until the value truly drops
            // below it, and it ends on exactly the target because the value is clamped to it. A
            // target of 100 or more skips the loop.
            if(oldNum != Mathf.CeilToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip,Vector3.zero, 0.5f);
                oldNum = Mathf.CeilToInt(nowCount);
                survivor_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return 0;
        }

        // The badge appears only after the survivor count has finished.
        if(isNewScore)
        {
            newScore.SetActive(true);
            TweenScale tss = newScore.GetComponent<TweenScale>();
            TweenAlpha tas = newScore.GetComponent<TweenAlpha>();
            TweenRotation trs = newScore.GetComponent<TweenRotation>();
            tss.ResetToBeginning();
            tas.ResetToBeginning();
            trs.ResetToBeginning();
            tss.Play();
            tas.Play();
            trs.Play();
            AudioSource.PlayClipAtPoint(newBest_AudioClip,Vector3.zero);
        }
    }

    IEnumerator PlayKillAnimation()
    {
        kill_UILabel.text = "0";

        yield return new WaitForSeconds(1.5f);

        float nowCount = 0;
        // When killCount is 0 the loop never runs and the label stays at "0". Rounding down on the
        // way up means each number is shown once it is reached.
        float speed = killCount / 1.0f;
        int oldNum = (int)nowCount; 

        TweenScale ts = kill_UILabel.GetComponent<TweenScale>();
        while(nowCount < killCount)
        {
            nowCount += Time.deltaTime * speed;
            if(nowCount > killCount) nowCount = killCount;

            // The tick sound and scale pulse fire only when the shown integer changes, not on
            // every frame.
            if(oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip,Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                kill_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return 0;
        }
    }

    IEnumerator PlayGetMoneyAnimation()
    {
        getMoney_UILabel.text = "0";

        yield return new WaitForSeconds(2.75f);

        float nowCount = 0;
        // Uses the same one-second pace as the kill counter. For example, 50 coins counts at 50
        // per second.
        float speed = getMoneyCount / 1.0f;
        int oldNum = (int)nowCount; 

        TweenScale ts = getMoney_UILabel.GetComponent<TweenScale>();
        while(nowCount < getMoneyCount)
        {
            nowCount += Time.deltaTime * speed;
            if(nowCount > getMoneyCount) nowCount = getMoneyCount;
            if(oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip,Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                getMoney_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return 0;
        }
    }

    public void SetSurvivor(int survivor)
    {
        survivorCount = survivor;
    }

    public void SetKill(int kill)
    {
        killCount = kill;
    }

    public void SetGetMoney(int money)
    {
        getMoneyCount = money;
    }

    public void SetTime(string str)
    {
        time_UILabel.text = str;
    }

    public void NewScore()
    {
        isNewScore = true;
    }

    void CheckFreeGiftTime()
    {
        if(freeGiftTimer.getNetworkTimeCompleted)
        {
            if(freeGiftTimer.canGetGift)
            {
                // Layout objects are switched only on a state change. In the waiting state the
                // countdown text is refreshed on every tick.
                if(freeGiftState != 2) 
                {
                    freeGiftState = 2; 
                    getNextFreeGiftLeftTime_WaitForTime.SetActive(false);
                    getNextFreeGiftLeftTime_GetGift.SetActive(true);
                }
            }
            else
            {
                if(freeGiftState != 1) 
                {
                    freeGiftState = 1;
                    getNextFreeGiftLeftTime_WaitForTime.SetActive(true);
                    getNextFreeGiftLeftTime_GetGift.SetActive(false);
                }
                getNextFreeGiftLeftTime_UILabel.text = FormatConvetor.TimeFormatTo_hh_mm_ss(freeGiftTimer.leftSecond);
            }
        }
        else
        {
            if(freeGiftState != 0)
            {
                freeGiftState = 0;
                getNextFreeGiftLeftTime_WaitForTime.SetActive(true);
                getNextFreeGiftLeftTime_GetGift.SetActive(false);

                // The label is turned off and on after its localization key is changed, so it
                // shows the new key's text right away.
                getNextFreeGiftLeftTime_UILabel.GetComponent<UILocalize>().key = "Connecting";
                getNextFreeGiftLeftTime_UILabel.gameObject.SetActive(false);
                getNextFreeGiftLeftTime_UILabel.gameObject.SetActive(true);
            }
        }
    }

    public void CheckAD()
    {
        // A Unity ad takes priority over a Google ad and pays 100 instead of 20. The button is
        // reconfigured only when the available source changes.
        if(ad.HasUnityAD())
        {
            if(adIndex != 1)
            {
                adIndex = 1;
                waterVideo.SetActive(true);
                watchVideoMoney_UILabel.text = "+100";
                watchVideo_UIButtonEffect.spriteName_highlight = "Button_Yellow";
            }
        }
        else if(ad.HasGoogleAD())
        {
            if(adIndex != 2)
            {
                adIndex = 2;
                waterVideo.SetActive(true);
                watchVideoMoney_UILabel.text = "+20";
                watchVideo_UIButtonEffect.spriteName_highlight = "Button_Green";
            }
        }
        else
        {
            if(adIndex != 0)
            {
                adIndex = 0;
                waterVideo.SetActive(false);
            }
        }
    }

    public void WatchVideo()
    {
        // With adIndex at 0 or -1 nothing happens. The index and the matching reward callback are
        // passed on to the ad object.
        if(adIndex == 1)
        {
            ad.WatchVideo(1,WatchVideoFinished);
        }
        else if(adIndex == 2)
        {
            ad.WatchVideo(2,WatchVideoFinished_30);
        }
    }

    public void WatchVideoFinished()
    {
        PlayerInformation.Money += 100;
        waterVideo.SetActive(false);
        Invoke("ShowPlayerMoney",0.5f);
        adIndex = -1;
    }

    /// <summary>
    /// Grants 20 coins, the amount shown for the Google offer.
    /// </summary>
    public void WatchVideoFinished_30()
    {
        PlayerInformation.Money += 20;
        waterVideo.SetActive(false);
        Invoke("ShowPlayerMoney",0.5f);
        adIndex = -1;
    }

    /// <summary>
    /// Opens the same store pages, chosen by platform, as the options menu's rating button.
    /// </summary>
    public void GiveMeGrade()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id100000002");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.game");
        }
    }

    public void GetFreeGift()
    {
        freeGiftTimer.CalculateTheLastGotFreeGiftDateTime();
    }

    void ShowPlayerMoney()
    {
        // Called 0.5 seconds after a reward. It shows the balance as it stands when it runs.
        gameManager.PlayGetMoneySound();
        playerMoney_UILabel.gameObject.SetActive(true);
        TweenScale ts = playerMoney_UILabel.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.Play();
        playerMoney_UILabel.text = PlayerInformation.Money.ToString();
    }
}
