/*
 * Spawns pooled HpUI widgets and parents them here at unit scale.
 */
using UnityEngine;

public class HpUIManager : MonoBehaviour {

	public HpUI InstantiateHpUI()
	{
		HpUI hpUI=GamePool.hpUIPool.Spawn().GetComponent<HpUI>();
		hpUI.transform.parent=transform;
		hpUI.transform.localScale=Vector3.one;

		return hpUI;
	}

}
