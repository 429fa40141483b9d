/*
 * Plays the win screen as a timed sequence. OpenMenu hides every part, then staggered Invoke calls
 * reveal the localized win banner, turn on the particle camera, play the clip twice, show the
 * reward amount, credit the money and show the new total, and finally enable the buttons.
 * CloseMenu turns off the particle camera and the menu.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour {

	[SerializeField]
	private GameObject buttons;
	[SerializeField]
	private GameObject particleCamera;
	[SerializeField]
	private GameObject win;
	[SerializeField]
	private GameObject win_cn_UILabel;
	[SerializeField]
	private GameObject win_en_UILabel;
	[SerializeField]
	private AudioClip audioClip;
	[SerializeField]
	private UILabel playerMoney_UILabel;
	[SerializeField]
	private UILabel add_playerMoney_UILabel;
	[SerializeField]
	private GameManager gameManager;

	public void OpenMenu()
	{
		particleCamera.SetActive(false);
		buttons.SetActive(false);
		gameObject.SetActive(true);
		add_playerMoney_UILabel.gameObject.SetActive(false);
		playerMoney_UILabel.gameObject.SetActive(false);
		win.SetActive(false);
		// Delays count from this call: banner at 3 s, particles and first sound at 3.175 s, second
		// sound at 3.675 s, reward amount at 5 s, total at 5.25 s, buttons at 6 s, and the reward
		// label hidden again at 10 s.
		Invoke("ShowUI",3f);
		Invoke("OpenParticleCamera",3f+0.175f);
		Invoke("PlayAudio",3f+0.175f);
		Invoke("PlayAudio",3f+0.175f+0.5f);
		Invoke("ShowAddPlayerMoney",3f+2f);
		Invoke("ShowPlayerMoney",3f+2.25f);
		Invoke("Button",3f+3f);
		Invoke("HideAddMoneyUI",3f+7f);
	}

	public void CloseMenu()
	{
		particleCamera.SetActive(false);
		gameObject.SetActive(false);
	}

	private void Button()
	{
		buttons.SetActive(true);
	}

	private void ShowUI()
	{
		win.SetActive(true);
		if(Localization.language=="简体中文")
		{
			win_cn_UILabel.SetActive(true);
		}else
		{
			win_en_UILabel.SetActive(true);
		}
		// Both tweens are rewound before they play, so the banner animates from its start state
		// every time the menu opens.
		TweenAlpha tweenAlpha=win.GetComponent<TweenAlpha>();
		TweenScale tweenScale=win.GetComponent<TweenScale>();
		tweenAlpha.ResetToBeginning();
		tweenScale.ResetToBeginning();
		tweenAlpha.Play();
		tweenScale.Play();
	}

	private void OpenParticleCamera()
	{
		particleCamera.SetActive(true);
	}

	private void PlayAudio()
	{
		AudioSource.PlayClipAtPoint(audioClip,Vector3.zero);	
	}

	private void ShowAddPlayerMoney()
	{
		add_playerMoney_UILabel.gameObject.SetActive(true);
		TweenScale tweenScale=add_playerMoney_UILabel.GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.Play();
	}
	
	private void ShowPlayerMoney()
	{
		// The money is credited here, 0.25 s after the reward amount appears; the label is written
		// after both GameManager calls, so it shows Money as they leave it.
		gameManager.WinAddMoney();
		gameManager.PlayGetMoneySound();
		playerMoney_UILabel.gameObject.SetActive(true);
		TweenScale tweenScale=playerMoney_UILabel.GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.Play();
		playerMoney_UILabel.text=PlayerInformation.Money.ToString();
	}

	public void HideAddMoneyUI()
	{
		add_playerMoney_UILabel.gameObject.SetActive(false);
	}
}
