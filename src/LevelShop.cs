/*
 * Close hides the level shop by deactivating its own game object.
 */
using UnityEngine;

public class LevelShop : MonoBehaviour {
	public void Close() {
		gameObject.SetActive(false);
	}
}
