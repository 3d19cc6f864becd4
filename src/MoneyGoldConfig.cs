/// <summary>
/// MoneyGold is one purchasable item: an id, the gold it grants and the market product id;
/// MoneyGoldConfig holds the fixed rows and looks one up by id.
/// </summary>
public class MoneyGold {
	public int id;
	public int gold;
	public string product_id;
	public MoneyGold(int id, int gold, string product_id) {
		this.id = id;
		this.gold = gold;
		this.product_id = product_id;
	}
}

public class MoneyGoldConfig {
	public static MoneyGoldConfig Instance = new MoneyGoldConfig();
	// 10 is the revive; 11 to 15 are the prop packs.
	public MoneyGold[] rows = {
		new MoneyGold(10, 0, "revive"),
		new MoneyGold(11, 100, "prop_pack_1"),
		new MoneyGold(12, 300, "prop_pack_2"),
		new MoneyGold(13, 500, "prop_pack_3"),
		new MoneyGold(14, 1000, "prop_pack_4"),
		new MoneyGold(15, 2000, "prop_pack_5"),
	};

	/// <summary>
	/// Searches the rows in order; an id with no row, such as 99, gives null.
	/// </summary>
	public MoneyGold getMoneyGoldByItemId(int id) {
		return System.Array.Find(rows, mg => mg.id == id);
	}
}
