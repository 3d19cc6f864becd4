/*
 * Close hides the revive shop by deactivating its own game object.
 */
using UnityEngine;

public class ReviveShop : MonoBehaviour {
	public void Close() {
		gameObject.SetActive(false);
	}
}
