/*
 * Lets a broadcast label remove itself by destroying its GameObject.
 */
using UnityEngine;

public class BroadcastMessage : MonoBehaviour {

	public void DestroyMessage()
	{
		Destroy(this.gameObject);
	}
}
