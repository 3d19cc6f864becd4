/*
 * Starts the Soomla store and the event handler, and routes buy requests: Purchase records the
 * calling shop object for the callbacks, then buys only item ids that have a MoneyGold row.
 */
using UnityEngine;
using Soomla.Store;

public class IAPManager {
	public static IAPEventHandler iap_event_handler;
	public IAPManager() {}
	public static IAPManager Instance = new IAPManager();

	public void Start() {
		SoomlaStore.Initialize(new IAPAsset());
		iap_event_handler = new IAPEventHandler();
	}
	
	public void Update (){
			
	}
    
	public void StoreOpening(){
		SoomlaStore.StartIabServiceInBg();
	}
	
	public void StoreClosing(){
		SoomlaStore.StopIabServiceInBg();
	}
    
	//购买
	public void Purchase(string item_id, GameObject obj){
		IAPEventHandler.obj = obj;
		// Parse failures and store exceptions are caught and logged, so a bad id never escapes to
		// the caller.
		try{
			Debug.Log("item_id:"+item_id);
			MoneyGold mg = MoneyGoldConfig.Instance.getMoneyGoldByItemId(int.Parse(item_id));
			if(mg != null){
				Debug.Log("mg.product_id:"+mg.product_id);
				StoreInventory.BuyItem(item_id);
			}
			else{
				Debug.Log("no id:"+item_id+" in MoneyGold");
			} 
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}
}
