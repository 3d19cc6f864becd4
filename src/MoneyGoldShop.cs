/*
 * Logs each gold gain and hides its own game object on Cancel.
 */
using UnityEngine;

public class MoneyGoldShop : MonoBehaviour {
	public void ShowAddGold(int gold) {
		Debug.Log("gold +" + gold);
	}

	public void Cancel() {
		gameObject.SetActive(false);
	}
}
