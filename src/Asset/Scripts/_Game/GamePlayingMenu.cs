/*
 * Drives the in-game notices: item pickup, reloading, money gained, the poison-gas warning and an
 * objective banner. Each notice is shown by activating its object and restarting its tween from
 * the beginning, and a matching Hide method turns it off again.
 */
using UnityEngine;

public class GamePlayingMenu : MonoBehaviour {

    [SerializeField] TweenAlpha tips_Reloading_TweenAlpha;
    [SerializeField] TweenAlpha tips_GetItem_TweenAlpha;
    [SerializeField] UILabel tips_GetItem_UILabel;

    [SerializeField] TweenAlpha money_TweenAlpha;
    [SerializeField] TweenScale money_TweenScale;
    [SerializeField] UILabel money_UILabel;

    [SerializeField] TweenAlpha warning_LeaveThePoisonGas_TweenAlpha;
    [SerializeField] UILabelOutLineColor warning_LeaveThePoisonGas_UILabelOutLineColor;

    [SerializeField] GameObject gameTarget;

    public void OpenMenu()
    {
        HideGameTarget();
        gameObject.SetActive(true);
        // The banner is hidden first, then shown one second after opening and hidden at six
        // seconds, so it stays up for five seconds.
        Invoke("ShowGameTarget",1.0f);
        Invoke("HideGameTarget",6.0f);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void GetItem(GameItemType gameItemType,WeaponType weaponType)
    {
        if(gameItemType == GameItemType.Medicine)
        {
            tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got Medicine";
        }
        else
        {
            // A weapon type with no case leaves the key from the previous pickup in place.
            switch(weaponType)
            {
                case WeaponType.Pistol:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got Pistol";
                    break;
                case WeaponType.Shotgun:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got Shotgun";
                    break;
                case WeaponType.RPG:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got RPG";
                    break;
                case WeaponType.MachineGun:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got Heavy Machine Gun";
                    break;
                case WeaponType.Grenade:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got Grenade";
                    break;
                case WeaponType.AK47:
                    tips_GetItem_UILabel.GetComponent<UILocalize>().key = "Got AK47";
                    break;
            }
        }

        // Turning the label off and on makes it show the text for the key just set.
        tips_GetItem_UILabel.gameObject.SetActive(false);
        tips_GetItem_UILabel.gameObject.SetActive(true);

        tips_GetItem_TweenAlpha.gameObject.SetActive(true);
        // The tween is reset before it plays, so a notice that repeats while still fading starts
        // over instead of carrying on.
        tips_GetItem_TweenAlpha.ResetToBeginning();
        tips_GetItem_TweenAlpha.Play();
    }

    public void WeaponReloading()
    {
        tips_Reloading_TweenAlpha.gameObject.SetActive(true);
        tips_Reloading_TweenAlpha.ResetToBeginning();
        tips_Reloading_TweenAlpha.Play();
    }

    public void GetMoney()
    {
        money_TweenAlpha.gameObject.SetActive(true);
        money_TweenAlpha.ResetToBeginning();
        money_TweenAlpha.Play();
        money_TweenScale.gameObject.SetActive(true);
        money_TweenScale.ResetToBeginning();
        money_TweenScale.Play();
        // The label reads the current balance, so call this only after PlayerInformation.Money has
        // been updated.
        money_UILabel.text = PlayerInformation.Money.ToString();
    }

    public void HideGetItemUI()
    {
        tips_GetItem_TweenAlpha.gameObject.SetActive(false);
    }

    public void HideWeaponReloadingUI()
    {
        tips_Reloading_TweenAlpha.gameObject.SetActive(false);
    }

    public void HideMoneyUI()
    {
        money_TweenAlpha.gameObject.SetActive(false);
    }

    public void ShowWarning_LeaveThePoisonGas()
    {
        warning_LeaveThePoisonGas_TweenAlpha.gameObject.SetActive(true);
        // The outline-colour effect starts and stops together with the warning's visibility.
        warning_LeaveThePoisonGas_UILabelOutLineColor.Play();
    }

    public void HideWarning_LeaveThePoisonGas()
    {
        warning_LeaveThePoisonGas_TweenAlpha.gameObject.SetActive(false);
        warning_LeaveThePoisonGas_UILabelOutLineColor.Stop();
    }

    void ShowGameTarget()
    {
        gameTarget.SetActive(true);
    }

    void HideGameTarget()
    {
        gameTarget.SetActive(false);
    }

}
