/*
 * Bridges Soomla store callbacks into game state: the constructor subscribes one handler per
 * StoreEvents event, and most handlers only log. The real work is in onMarketPurchase, which looks
 * up the bought item's gold and prop rewards, grants them, saves user data and closes whichever
 * shop component sits on the shared static obj. obj must be set before a purchase completes;
 * IAPManager.Purchase assigns it just before starting a buy, and onMarketPurchaseCancelled reads
 * it too.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;


public class IAPEventHandler
{
	/// <summary>
	/// GameObject of the shop UI that began the current purchase; handlers call GetComponent on it
	/// to find which shop to update or close.
	/// </summary>
	public static GameObject obj;
	/// <summary>
	/// Each handler is added with +=, so every new instance adds one more call per event;
	/// IAPManager.Start creates one instance per call.
	/// </summary>
	public IAPEventHandler ()
	{  
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnMarketPurchaseDeferred += onMarketPurchaseDeferred;
		
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		
		StoreEvents.OnVerificationStarted += onVerificationStarted;
		
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;

	}
	
	/// <summary>
	/// Grants the rewards for a finished store purchase. Example: ItemId "11" parses to 11 and
	/// finds its MoneyGold row, then the MoneyProp whose prop id equals that row's id; the player
	/// gets 4 of that prop plus mg.gold, and the data is written. A non-numeric ItemId makes
	/// int.Parse throw before anything is granted.
	/// </summary>
	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{ 
		int ItemId = int.Parse(pvi.ItemId);
		MoneyGold mg = MoneyGoldConfig.Instance.getMoneyGoldByItemId(ItemId);
		MoneyProp mp = mg != null ? MoneyPropConfig.Instance.getMoneyPropByPropId(mg.id) : null;
		if(mg != null){
			switch(ItemId)
			{
				// Item 10 revives the player mid-run: full shield, resurrection state, game back
				// to running, and Time.timeScale restored to 1 so the game moves again.
				case 10:
					UIManager.shieldProp = 1.0f;
					PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
					UIManager.gameState = UIManager.GameState.run;
					UIManager.useSkill = true;
					Time.timeScale = 1.0f;
					break;
				case 11:
				case 12:
				case 14:
				case 15:
					// These items grant four units of the prop, while item 13 grants one; mp.ratio
					// is passed through unchanged.
					UserData.Instance.AddUserProp(mp.prop_id, 4, mp.ratio);
					break;
				case 13:
					UserData.Instance.AddUserProp(mp.prop_id, 1, mp.ratio);
					break;
				default:
					break;
			}
			// Gold is added for every item found in MoneyGold, including item 10 and ids with no
			// case.
			UserData.Instance.AddGold(mg.gold);
			
			MoneyGoldShop moneygoldshop = obj.GetComponent<MoneyGoldShop>();
			if(moneygoldshop != null){
				moneygoldshop.ShowAddGold(mg.gold);
			}
		}
		// Saving and closing shops run even when no MoneyGold row matched, so the open shop is
		// dismissed either way.
		GameData.Instance.WriteUserData();
		// Only the shop components present on obj are closed; absent ones return null and are
		// skipped.
		LevelShop levelshop = obj.GetComponent<LevelShop>();
		if(levelshop != null){
			levelshop.Close();
		}
		ReviveShop reviveshop = obj.GetComponent<ReviveShop>();
		if(reviveshop != null){
			reviveshop.Close();
		}
		HintShop hintshop = obj.GetComponent<HintShop>();
		if(hintshop != null){
			hintshop.Close();
		}
		Debug.Log("onMarketPurchase:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	public void onMarketRefund (PurchasableVirtualItem pvi)
	{
		Debug.Log("onMarketRefund");
	}
	
	public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
	{
		Debug.Log("onItemPurchased");
	}
	
	public void onGoodEquipped (EquippableVG good)
	{
		Debug.Log("onGoodEquipped");
	}
	
	public void onGoodUnequipped (EquippableVG good)
	{
		Debug.Log("onGoodUnequipped");
	}
	
	public void onGoodUpgrade (VirtualGood good, UpgradeVG currentUpgrade)
	{
		Debug.Log("onGoodUpgrade");
	}
	
	public void onBillingSupported ()
	{
		Debug.Log("onBillingSupported");
	}
	
	public void onBillingNotSupported ()
	{
		Debug.Log("onBillingNotSupported");
	}
	
	public void onMarketPurchaseStarted (PurchasableVirtualItem pvi)
	{
		Debug.Log("onMarketPurchaseStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	public void onItemPurchaseStarted (PurchasableVirtualItem pvi)
	{
		Debug.Log("onItemPurchaseStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	/// <summary>
	/// On cancel the gold shop is told to back out, and a fresh interstitial ad is requested.
	/// </summary>
	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi)
	{
		MoneyGoldShop moneygoldshop = obj.GetComponent<MoneyGoldShop>();
		if(moneygoldshop != null){
			moneygoldshop.Cancel();
		}
		AdManager.Instance.CreateAndRequestInterstitial();
		
		Debug.Log("onMarketPurchaseCancelled:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	public void onMarketPurchaseDeferred (PurchasableVirtualItem pvi, string payload)
	{
		Debug.Log("onMarketPurchaseDeferred:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	public void onUnexpectedStoreError (int errorCode)
	{ 
		SoomlaUtils.LogError("onUnexpectedErrorInStore", "error with code: " + errorCode);
	}
	
	public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
		Debug.Log("onCurrencyBalanceChanged");
	}
	
	public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded)
	{
		Debug.Log("onGoodBalanceChanged");
	}
	
	public void onRestoreTransactionsStarted()
	{
		Debug.Log("onRestoreTransactionsStarted");
	}
	
	public void onRestoreTransactionsFinished(bool success)
	{
		Debug.Log("onRestoreTransactionsFinished:"+success.ToString());
	}
	
	public void onRestoreTransactions(bool success)
	{
		Debug.Log("onRestoreTransactions:"+success.ToString());
	}
	
	public void onVerificationStarted (PurchasableVirtualItem pvi)
	{
		Debug.Log("onVerificationStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name+"|"+pvi.PurchaseType);
	}
	
	public void onSoomlaStoreInitialized ()
	{
		Debug.Log("onSoomlaStoreInitialized");
	}
	
	public void onIabServiceStarted ()
	{
		Debug.Log("onIabServiceStarted");
	}
	
	public void onIabServiceStopped ()
	{
		Debug.Log("onIabServiceStopped");
	}
}
