using System.Collections.Generic;

public class UserData {
	public static UserData Instance = new UserData();
	public int gold;
	// Each prop's count and the ratio it was last bought with, by prop_id.
	public Dictionary<int, int> props = new Dictionary<int, int>();
	public Dictionary<int, float> propRatios = new Dictionary<int, float>();

	public void AddGold(int count) {
		gold += count;
	}

	public void AddUserProp(int prop_id, int count, float ratio) {
		int had;
		props.TryGetValue(prop_id, out had);
		props[prop_id] = had + count;
		propRatios[prop_id] = ratio;
	}
}
