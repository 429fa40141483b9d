/*
 * Drives the car shop screen. LateUpdate watches lDrag.nowIndex, and when the selected car changes
 * it refreshes the name, health, hit rate, stunt and prices from the matching CarInfo and swaps
 * the buy and choose buttons using the player's ownership entry. Buying with coins checks and
 * deducts PlayerInformation.Money, records the car and plays a sound and a spin; choosing stores
 * the index with the car's current colour. While the menu is open, CheckAD polls once a second for
 * a video ad and shows the reward button, and a finished video adds coins and animates the
 * balance.
 */
using UnityEngine;

public class CarsStoreMenu : MonoBehaviour 
{ 
	[SerializeField]
	private LDrag lDrag;
	[SerializeField]
	private UILabel carName_UILabel;
	[SerializeField]
	private UILabel hp_UILabel;
    [SerializeField]
    private UILabel carHitRate_UILabel;
	[SerializeField]
	private UILabel carStunt_UILabel;
	[SerializeField]
	private UILabel carNeedMoney_Money_UILabel;
    [SerializeField]
    private UILabel carNeedMoney_Cash_UILabel;
	[SerializeField]
	private UILabel playerMoney_UILabel;
	[SerializeField]
	public CarInfo[] carInfos;
	[SerializeField]
	private GameObject buyCarButton;
	[SerializeField]
	private GameObject chooseCarButton;
	[SerializeField]
	private GameObject[] hps;
	
    [SerializeField]
    private AudioClip gotNewCarSound;
    [SerializeField]
    private AudioClip notEnoughMoneySound;

	/// <summary>
	/// Index into carInfos and PlayerInformation.ownCars for the car on display; -1 differs from
	/// any real index, so the first LateUpdate always refreshes.
	/// </summary>
	[SerializeField]
	private int oldCarIndex = -1;
	/// <summary>
	/// Tracks which hps entry is active so that SetHp can hide it before showing the new one.
	/// </summary>
	private int oldHpIndex;

    [SerializeField]
    private AD ad;
    [SerializeField]
    private GameObject waterVideo;
    [SerializeField]
    private UILabel watchVideoMoney_UILabel;
    [SerializeField]
    private UIButtonEffect watchVideo_UIButtonEffect;
    [SerializeField]
    private GameManager gameManager;
    /// <summary>
    /// 0 means no ad button, 1 a Unity ad and 2 a Google ad; -1 after a reward matches neither, so
    /// the next CheckAD redraws whichever case applies.
    /// </summary>
    private int adIndex;

    public void OpenMenu()
    {
        gameObject.SetActive(true);

        playerMoney_UILabel.text = PlayerInformation.Money.ToString();

        // Only sets the drag index; LateUpdate notices the change and refreshes the UI.
        lDrag.SetNowIndex(PlayerInformation.usingCarIndex);

        // Cancelled first so that reopening the menu does not stack a second repeat.
        CancelInvoke("CheckAD");
        InvokeRepeating("CheckAD", 1, 1);
    }

    public void CloseMenu()
    {
        CancelInvoke("CheckAD");

        gameObject.SetActive(false);
    }

	private void UpdateCarUIsInfo()
	{
		// Toggling the label off and on makes UILocalize apply the new key when it is enabled
		// again.
		carName_UILabel.GetComponent<UILocalize>().key = carInfos[oldCarIndex].carName;
		carName_UILabel.gameObject.SetActive(false);
		carName_UILabel.gameObject.SetActive(true);

        SetHp();

        carHitRate_UILabel.text = carInfos[oldCarIndex].hitRate.ToString() + "%";

        carStunt_UILabel.GetComponent<UILocalize>().key = carInfos[oldCarIndex].stunt;
		carStunt_UILabel.gameObject.SetActive (false);
		carStunt_UILabel.gameObject.SetActive (true);
        
		// A coin price above 0 shows the coin price and moves the cash price to x=130; otherwise
		// the cash price is centred at 0.
		if (carInfos[oldCarIndex].money > 0)
        {
            carNeedMoney_Money_UILabel.transform.parent.gameObject.SetActive(true);
            carNeedMoney_Money_UILabel.text = carInfos[oldCarIndex].money.ToString();
            carNeedMoney_Cash_UILabel.transform.parent.transform.localPosition = new Vector3(130, 0, 0);
		}
		else
        {
            carNeedMoney_Money_UILabel.transform.parent.gameObject.SetActive(false);
            carNeedMoney_Cash_UILabel.transform.parent.transform.localPosition = new Vector3(0, 0, 0);
		}

        carNeedMoney_Cash_UILabel.text = carInfos[oldCarIndex].cash.ToString() + " $";
	}

    private void SetHp()
    {
        // Health values 1–5 use hps[0]–hps[4]; any other value, such as 8, uses hps[5] with the
        // text "x 8", so hps needs at least six entries.
        switch (carInfos[oldCarIndex].hp)
        {
            case 1:
                hps[oldHpIndex].SetActive(false);
                hps[0].SetActive(true);
                oldHpIndex = 0;
                break;
            case 2:
                hps[oldHpIndex].SetActive(false);
                hps[1].SetActive(true);
                oldHpIndex = 1;
                break;
            case 3:
                hps[oldHpIndex].SetActive(false);
                hps[2].SetActive(true);
                oldHpIndex = 2;
                break;
            case 4:
                hps[oldHpIndex].SetActive(false);
                hps[3].SetActive(true);
                oldHpIndex = 3;
                break;
            case 5:
                hps[oldHpIndex].SetActive(false);
                hps[4].SetActive(true);
                oldHpIndex = 4;
                break;
            default:
                hp_UILabel.text = "x " + carInfos[oldCarIndex].hp;
                hps[oldHpIndex].SetActive(false);
                hps[5].SetActive(true);
                oldHpIndex = 5;
                break;
        }
    }

    private void IsOwn()
    {
        // The ownership entry, converted to text, must parse to 1 for the choose button; any other
        // number shows the buy button.
        if (int.Parse(PlayerInformation.ownCars[oldCarIndex].ToString()) == 1)
        {
            buyCarButton.SetActive(false);
            chooseCarButton.SetActive(true);
        }
        else
        {
            buyCarButton.SetActive(true);
            chooseCarButton.SetActive(false);
        }
    }

	public void BuyCarByMoney()
    {

        // An equal amount counts as enough: 500 coins buys a car priced at 500.
        if (IsEnoughMoney(carInfos[oldCarIndex].money))
        {
            BuyCarSucceedByMoney();
        }
        else
        {
            AudioSource.PlayClipAtPoint(notEnoughMoneySound, Vector3.zero);
            BuyCarFailure();
        }

	}
	public void BuyCarByDollar()
    {

        Debug.Log(oldCarIndex);

        // Each index from 1 to 21 calls its own Buy method; any other index, including 0, calls
        // none.
        if (oldCarIndex == 1)
        {
            BuyIceCream();
        }
        if (oldCarIndex == 2)
        {
            BuyOldCar();
        }
        if (oldCarIndex == 3)
        {
            BuyTow();
        }
        if (oldCarIndex == 4)
        {
            BuyLimo();
        }
        if (oldCarIndex == 5)
        {
            BuyBigTruck();
        }
        if (oldCarIndex == 6)
        {
            BuyBus();
        }
        if (oldCarIndex == 7)
        {
            BuyTaxi();
        }
        if (oldCarIndex == 8)
        {
            BuyCop();
        }
        if (oldCarIndex == 9)
        {
            BuyAmbo();
        }
        if (oldCarIndex == 10)
        {
            BuySWAT();
        }
        if (oldCarIndex == 11)
        {
            BuyMixerTruck();
        }
        if (oldCarIndex == 12)
        {
            BuyDumpTruck();
        }
        if (oldCarIndex == 13)
        {
            BuyFuelTruck();
        }
        if (oldCarIndex == 14)
        {
            BuyTruckMedic();
        }
        if (oldCarIndex == 15)
        {
            BuyFire();
        }
        if (oldCarIndex == 16)
        {
            BuyHammer();
        }
        if (oldCarIndex == 17)
        {
            BuyAmorCar();
        }
        if (oldCarIndex == 18)
        {
            BuyAPC();
        }
        if (oldCarIndex == 19)
        {
            BuyTankA();
        }
        if (oldCarIndex == 20)
        {
            BuyTankB();
        }
        if (oldCarIndex == 21)
        {
            BuyTankC();
        }
    }

	private bool IsEnoughMoney(int needMoney)
	{
		if(PlayerInformation.Money >= needMoney)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void BuyCarFailure()
	{
	}
	private void BuyCarSucceedByMoney()
	{
		// The money is deducted before the car is recorded, and then the label and buttons are
		// refreshed so the choose button appears.
		PlayerInformation.Money -= carInfos[oldCarIndex].money;
		PlayerInformation.BuyCar(oldCarIndex);
        playerMoney_UILabel.text = PlayerInformation.Money.ToString();

        IsOwn();

        BuyCarAnimation();
	}
    private void BuyCarAnimation()
    {
        AudioSource.PlayClipAtPoint(gotNewCarSound, Vector3.zero);
        // The spin tween sits on the selected CarInfo object; resetting it first restarts the spin
        // on every purchase.
        TweenRotation _tweenRotation = carInfos[oldCarIndex].GetComponent<TweenRotation>();
        _tweenRotation.ResetToBeginning();
        _tweenRotation.Play();
    }
	private void BuyCarSucceedByDollar()
	{
        PlayerInformation.BuyCar(oldCarIndex);

        IsOwn();
	}

	public void ChooseCar()
	{
		// The colour is read from that car's CarChangeColor, so the choice stores both the index
		// and the colour.
		PlayerInformation.ChooseCar(oldCarIndex,carInfos[oldCarIndex].GetComponent<CarChangeColor>().usingColor);
	}
	
	private void LateUpdate () 
	{
		// LateUpdate runs after every Update, so an index change made during Update is shown in
		// the same frame.
		if(lDrag.nowIndex != oldCarIndex)
		{
			oldCarIndex = lDrag.nowIndex;

			UpdateCarUIsInfo();
			IsOwn();
		}
	}
	private void Start()
	{
	}
    public void Update()
    {
        

    }

    public void Buy4x4()
    {

    }
    public void BuyIceCream()
    {

    }
    public void BuyOldCar()
    {

    }
    public void BuyTow()
    {

    }
    public void BuyLimo()
    {

    }
    public void BuyBigTruck()
    {

    }
    public void BuyBus()
    {

    }
    public void BuyTaxi()
    {

    }
    public void BuyCop()
    {

    }
    public void BuyAmbo()
    {

    }
    public void BuySWAT()
    {

    }
    public void BuyMixerTruck()
    {

    }
    public void BuyDumpTruck()
    {

    }
    public void BuyFuelTruck()
    {

    }
    public void BuyTruckMedic()
    {

    }
    public void BuyFire()
    {

    }
    public void BuyHammer()
    {

    }
    public void BuyAmorCar()
    {

    }
    public void BuyAPC()
    {

    }
    public void BuyTankA()
    {

    }
    public void BuyTankB()
    {

    }
    public void BuyTankC()
    {

    }
    public void CheckAD()
    {
        // A Unity ad is preferred over a Google ad, and the button is redrawn only when the ad
        // kind changes.
        if (ad.HasUnityAD())
        {
            if (adIndex != 1)
            {
                adIndex = 1;

                waterVideo.SetActive(true);
                watchVideoMoney_UILabel.text = "+100";
                watchVideo_UIButtonEffect.spriteName_highlight = "Button_Yellow";
            }
        }
        else if (ad.HasGoogleAD())
        {
            if (adIndex != 2)
            {
                adIndex = 2;

                waterVideo.SetActive(true);
                watchVideoMoney_UILabel.text = "+20";
                watchVideo_UIButtonEffect.spriteName_highlight = "Button_Green";
            }
        }
        else
        {
            if (adIndex != 0)
            {
                adIndex = 0;

                waterVideo.SetActive(false);
            }
        }
    }
    public void WatchVideo()
    {
        if (adIndex == 1)
        {
            // The ad kind selects the callback: kind 1 pays 100 coins and kind 2 pays 20, matching
            // the labels set in CheckAD.
            ad.WatchVideo(1, WatchVideoFinished);
        }
        else if (adIndex == 2)
        {
            ad.WatchVideo(2, WatchVideoFinished_30);
        }
        
    }
    public void WatchVideoFinished()
    {
        PlayerInformation.Money += 100;
        waterVideo.SetActive(false);

        // The sound and the balance animation come half a second later.
        Invoke("ShowPlayerMoney", 0.5f);

        adIndex = -1;
    }
    public void WatchVideoFinished_30()
    {
        PlayerInformation.Money += 20;
        waterVideo.SetActive(false);

        Invoke("ShowPlayerMoney", 0.5f);

        adIndex = -1;
    }
    
    private void ShowPlayerMoney()
    {
        gameManager.PlayGetMoneySound();

        playerMoney_UILabel.gameObject.SetActive(true);
        TweenScale _tweenScale = playerMoney_UILabel.GetComponent<TweenScale>();
        _tweenScale.ResetToBeginning();
        _tweenScale.Play();

        playerMoney_UILabel.text = PlayerInformation.Money.ToString();
    }
}
