/*
 * Tracks a waiting period between free money gifts and saves the time of the last claim in
 * PlayerPrefs as a tick count. Update works out the seconds left every frame from the local clock.
 * CalculateTheLastGotFreeGiftDateTime pays out only when the wait is over, and then starts the
 * wait again.
 */
using UnityEngine;
using System;

public class FreeGiftTimer : MonoBehaviour
{
    [SerializeField]
    private int waitSecond = 4 * 60 * 60;
    [SerializeField]
    private int giftMoney = 50;

    public bool getNetworkTimeCompleted;
    public bool canGetGift;
    public int leftSecond;

    //本机时间代替网络时间
    private void Start()
    {
        getNetworkTimeCompleted = true;
    }

    private void Update()
    {
        string lastTime = PlayerPrefs.GetString("LastGotFreeGiftDateTime");
        // With no saved time, the full wait counts as passed, so the first gift is ready at once.
        // With waitSecond 14400 and 3600 seconds passed, leftSecond becomes 10800.
        int passSecond = lastTime == "" ? waitSecond : (int)(DateTime.Now - new DateTime(long.Parse(lastTime))).TotalSeconds;
        leftSecond = Mathf.RoundToInt(Mathf.Clamp(waitSecond - passSecond, 0, waitSecond));
        canGetGift = leftSecond == 0;
    }

    public void CalculateTheLastGotFreeGiftDateTime()
    {
        if (getNetworkTimeCompleted && canGetGift)
        {
            PlayerInformation.Money += giftMoney;
            PlayerPrefs.SetString("LastGotFreeGiftDateTime", DateTime.Now.Ticks.ToString());
            canGetGift = false;
            // Set here as well so the state is correct before the next Update works it out again.
            leftSecond = waitSecond;
        }
    }
}
