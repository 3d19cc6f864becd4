/*
 * Lists each MoneyGold row as a store good, with its id as ItemId and product_id as PurchaseType.
 */
using System.Linq;
using Soomla.Store;

public class IAPAsset : IStoreAssets {
	public VirtualGood[] GetGoods() {
		return MoneyGoldConfig.Instance.rows.Select(mg => new VirtualGood { ItemId = mg.id.ToString(), PurchaseType = mg.product_id }).ToArray();
	}
}
