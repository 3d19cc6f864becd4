// The Unity player's part: builds the scene's objects, sends Start, then takes one command a line, each a player's tap.
using System;
using UnityEngine;

/// <summary>
/// Builds a UI object, a gold shop and a player, sends Start to the UI, then reads console lines
/// until input ends. Each line is a command word and an optional argument that sets the game state,
/// uses the store, or flashes or recolours the player.
/// </summary>
class Program
{
	static void Main()
	{
		GameObject ui = new GameObject("UIManager");
		ui.AddComponent<UIManager>();
		GameObject shop = new GameObject("MoneyGoldShop");
		shop.AddComponent<MoneyGoldShop>();
		GameObject player = new GameObject("Player");
		// Deactivated while MaterialFlash is added, because AddComponent on an active object sends
		// OnEnable at once; SetActive(true) then sends it only after myRender and skinRender are
		// set.
		player.SetActive(false);
		MaterialFlash flash = player.AddComponent<MaterialFlash>();
		flash.myRender = new MeshRenderer[] { new MeshRenderer() };
		flash.skinRender = new SkinnedMeshRenderer[] { new SkinnedMeshRenderer() };
		player.SetActive(true);
		ui.SendMessage("Start");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			// A one-word command gets an empty arg, so state, color or wait alone fail to parse;
			// the catch logs the message and reads the next line.
			string arg = words.Length > 1 ? words[1] : "";
			try
			{
				switch (words[0])
				{
					case "state": UIManager.gameState = (UIManager.GameState)Enum.Parse(typeof(UIManager.GameState), arg); break;
					case "open": IAPManager.Instance.StoreOpening(); break;
					case "close": IAPManager.Instance.StoreClosing(); break;
					case "buy": IAPManager.Instance.Purchase(arg, shop); break;
					case "flash": flash.Flash(); break;
					case "color": flash.ChangeColor(int.Parse(arg)); break;
					case "wait": Time.Advance(float.Parse(arg)); break;
					default: Debug.Log("unknown command: " + line); continue;
				}
			}
			catch (Exception ex)
			{
				Debug.Log(ex.Message);
				continue;
			}
			// Prints the first mesh renderer's colours after each command that can change them; a
			// colour never set prints as RGBA(0.000, 0.000, 0.000, 0.000).
			if (words[0] == "flash" || words[0] == "color" || words[0] == "wait")
			{
				Material material = flash.myRender[0].material;
				Debug.Log("_Color " + material.GetColor("_Color") + " _Color1 " + material.GetColor("_Color1"));
			}
		}
	}
}
