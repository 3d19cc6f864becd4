/*
 * Writes the user's gold, then one line per prop with its count and ratio, to userdata.txt in the
 * persistent data folder, replacing any earlier file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameData {
	public static GameData Instance = new GameData();
	public string userDataPath = Path.Combine(Application.persistentDataPath, "userdata.txt");

	public void WriteUserData() {
		UserData user = UserData.Instance;
		List<string> lines = new List<string> { "gold:" + user.gold };
		// For example, prop 11 with count 4 and ratio 1 gives prop:11:4:1; each props key needs a
		// propRatios entry, which AddUserProp sets alongside it.
		foreach (KeyValuePair<int, int> prop in user.props)
			lines.Add("prop:" + prop.Key + ":" + prop.Value + ":" + user.propRatios[prop.Key]);
		File.WriteAllLines(userDataPath, lines);
		Debug.Log("user data written to " + userDataPath);
	}
}
