/*
 * Declares a component with a CheckDistance method that takes a GameObjectCheck.
 */
using UnityEngine;

public class GlobalGameObjectsCheck : MonoBehaviour {

	public void CheckDistance(GameObjectCheck gameObjectCheck)
	{
	}

}
