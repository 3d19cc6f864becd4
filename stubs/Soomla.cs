// Stand-in for the Soomla store plugin: no market or billing service is here. It keeps the store's goods and
// raises the store's events; the market answers unpaid unless a test's own call sets StoreInventory.marketPays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message)
		{
			Debug.Log(tag + " ERROR: " + message);
		}
	}
}

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId, Name, Description;
		// The market's product id.
		public string PurchaseType;
	}

	public class VirtualGood : PurchasableVirtualItem
	{
	}

	public class EquippableVG : VirtualGood
	{
	}

	public class UpgradeVG : VirtualGood
	{
	}

	public class VirtualCurrency
	{
	}

	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<PurchasableVirtualItem, string> OnMarketPurchaseDeferred = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<int> OnUnexpectedStoreError = delegate { };
		public static Action<PurchasableVirtualItem> OnVerificationStarted = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	public static class SoomlaStore
	{
		public static VirtualGood[] goods = new VirtualGood[0];

		public static void Initialize(IStoreAssets storeAssets)
		{
			goods = storeAssets.GetGoods();
			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void StartIabServiceInBg()
		{
			// Raises the started event inside the call; the real service starts in the background,
			// and its events arrive later.
			StoreEvents.OnIabServiceStarted();
		}

		public static void StopIabServiceInBg()
		{
			StoreEvents.OnIabServiceStopped();
		}
	}

	public static class StoreInventory
	{
		// Only a test sets this: the market pays.
		public static bool marketPays;

		/// <summary>
		/// Raises every purchase event inside this call, whereas a real market answers later
		/// through callbacks after its purchase dialog.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			VirtualGood good = Array.Find(SoomlaStore.goods, g => g.ItemId == itemId);
			if (good == null)
				throw new ArgumentException("no virtual item with id " + itemId);
			StoreEvents.OnMarketPurchaseStarted(good);
			if (!marketPays)
			{
				StoreEvents.OnMarketPurchaseCancelled(good);
				return;
			}
			StoreEvents.OnMarketPurchase(good, "", new Dictionary<string, string>());
			StoreEvents.OnItemPurchased(good, "");
		}
	}
}
