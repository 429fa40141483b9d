/*
 * Holds one health bar taken from the object tagged "HpUIManager", forwards health values to it
 * and returns it through RecycleHpUI; InstantiateHpUI must run before SetHp.
 */
using UnityEngine;

public class CarUIs : MonoBehaviour
{
    private HpUIManager hpUIManager;
    private HpUI hpUI;

    public void InstantiateHpUI(int numberPerLayer, int maxHp)
    {
        hpUI = GameObject.FindWithTag("HpUIManager").GetComponent<HpUIManager>().InstantiateHpUI();
        hpUI.Initialize(numberPerLayer, maxHp, transform);
    }

    public void SetHp(int nowHp)
    {
        hpUI.SetNowHp(nowHp);
    }

    public void RecycleHpUI()
    {
        if (hpUI)
        {
            hpUI.Recycle();
            // Clearing the reference makes a repeated RecycleHpUI do nothing.
            hpUI = null;
        }
    }
}
