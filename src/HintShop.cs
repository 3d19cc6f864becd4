/*
 * Close hides the hint shop by deactivating its own game object.
 */
using UnityEngine;

public class HintShop : MonoBehaviour {
	public void Close() {
		gameObject.SetActive(false);
	}
}
