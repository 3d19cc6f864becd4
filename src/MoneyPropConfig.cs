/// <summary>
/// MoneyProp pairs a prop pack's id with a ratio; MoneyPropConfig holds one row per pack and finds
/// a row by id.
/// </summary>
public class MoneyProp {
	public int prop_id;
	public float ratio;
	public MoneyProp(int prop_id, float ratio) {
		this.prop_id = prop_id;
		this.ratio = ratio;
	}
}

public class MoneyPropConfig {
	public static MoneyPropConfig Instance = new MoneyPropConfig();
	// Each prop pack's prop, under the pack's MoneyGold id.
	MoneyProp[] rows = {
		new MoneyProp(11, 1.0f),
		new MoneyProp(12, 1.2f),
		new MoneyProp(13, 1.5f),
		new MoneyProp(14, 2.0f),
		new MoneyProp(15, 3.0f),
	};

	/// <summary>
	/// Searches the rows in order; id 10 or any id outside 11 to 15 gives null.
	/// </summary>
	public MoneyProp getMoneyPropByPropId(int prop_id) {
		return System.Array.Find(rows, mp => mp.prop_id == prop_id);
	}
}
