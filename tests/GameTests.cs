/*
 * xUnit tests that drive the game through UIManager.gameState changes and IAPManager calls, then
 * check what the ad and store stubs, UserData and MaterialFlash hold afterwards. The static
 * constructor builds the shared gold shop and UI and sends Start once, so every test runs against
 * one started game. Tests therefore save the values they compare against first and restore what
 * they change. Output captures console lines, InterstitialEvents records interstitial event names,
 * and Player builds a player with one renderer of each kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using admob;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The game's state is static: the game is started once, by the host's Start of UIManager, and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static readonly Admob ad = Admob.Instance();
	static readonly GameObject shop = new GameObject("MoneyGoldShop");
	/// <summary>
	/// The colour a fresh player's _Color1 is expected to hold, and the colour it returns to once a
	/// flash ends.
	/// </summary>
	static readonly Color grey = new Color(0.6f, 0.6f, 0.6f, 1);

	static GameTests()
	{
		shop.AddComponent<MoneyGoldShop>();
		GameObject ui = new GameObject("UIManager");
		ui.AddComponent<UIManager>();
		ui.SendMessage("Start");
	}

	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static List<string> InterstitialEvents(Action action)
	{
		List<string> events = new List<string>();
		AdmobEventHandler record = (eventName, msg) => events.Add(eventName);
		ad.interstitialEventHandler += record;
		try { action(); }
		finally { ad.interstitialEventHandler -= record; }
		return events;
	}

	[Fact]
	public void HostStartOfUIManagerStartsAdsAndStore()
	{
		Assert.Equal("ca-app-pub-0000000000000000/0000000001", ad.interstitialId);
		Assert.True(ad.isInterstitialReady());
		// The expected goods are MoneyGoldConfig's rows, ids 10 to 15, in table order.
		Assert.Equal(new[] { "10", "11", "12", "13", "14", "15" }, Array.ConvertAll(SoomlaStore.goods, g => g.ItemId));
		Assert.NotNull(IAPManager.iap_event_handler);
	}

	[Fact]
	public void BannerFollowsGameState()
	{
		// Loading and run are expected to remove the banner and each listed state to show it at
		// bottom centre; Init is expected to leave it as it was.
		foreach (UIManager.GameState state in new[] { UIManager.GameState.GameMenu, UIManager.GameState.GameSetting, UIManager.GameState.Guide,
			UIManager.GameState.Shop, UIManager.GameState.GameWin, UIManager.GameState.GameOver })
		{
			UIManager.gameState = UIManager.GameState.Loading;
			Assert.Null(ad.bannerPosition);
			UIManager.gameState = state;
			Assert.Equal(AdPosition.BOTTOM_CENTER, ad.bannerPosition);
			UIManager.gameState = UIManager.GameState.Init;
			Assert.Equal(AdPosition.BOTTOM_CENTER, ad.bannerPosition);
			UIManager.gameState = UIManager.GameState.run;
			Assert.Null(ad.bannerPosition);
		}
	}

	[Fact]
	public void ReadyInterstitialIsShownAndItsCloseLoadsTheNext()
	{
		int misses = AdManager.adNotLoaded;
		// The stub's showInterstitial raises opened and closed in one call, so both arrive during
		// this assignment.
		List<string> events = InterstitialEvents(() => UIManager.gameState = UIManager.GameState.SelectLevel);
		Assert.Contains(AdmobEvent.onAdOpened, events);
		// Showing left nothing ready; only the close's reload makes the next one ready.
		Assert.True(ad.isInterstitialReady());
		// A shown ad is expected not to count as a miss.
		Assert.Equal(misses, AdManager.adNotLoaded);
	}

	[Fact]
	public void ThirdMissLoadsAnInterstitialAndResetsTheCount()
	{
		// Zeroed because the static count carries over between tests.
		AdManager.adNotLoaded = 0;
		ad.fillsRequests = false;
		// With filling off, nothing is ready after this state change; from here two misses are
		// expected to give 2, and the third to load an ad and reset the count to 0.
		UIManager.gameState = UIManager.GameState.Pause;
		ad.fillsRequests = true;
		Assert.False(ad.isInterstitialReady());

		UIManager.gameState = UIManager.GameState.SelectLevel;
		UIManager.gameState = UIManager.GameState.Pause;
		Assert.Equal(2, AdManager.adNotLoaded);
		Assert.False(ad.isInterstitialReady());

		UIManager.gameState = UIManager.GameState.Pause;
		Assert.Equal(0, AdManager.adNotLoaded);
		Assert.True(ad.isInterstitialReady());
	}

	[Fact]
	public void TagJoinsPositionAndSubTag()
	{
		// Position 3 and sub-tag 2 are expected to join as 32.
		Assert.Equal(32, AdManager.Instance.getTagFromPositionAndSubTag(3, 2));
	}

	[Fact]
	public void StoreOpeningAndClosingStartAndStopTheService()
	{
		string output = Output(() => { IAPManager.Instance.StoreOpening(); IAPManager.Instance.StoreClosing(); });
		// Replace drops \r, so the check holds where WriteLine ends lines with \r\n.
		Assert.Equal("onIabServiceStarted\nonIabServiceStopped\n", output.Replace("\r", ""));
	}

	[Fact]
	public void UnpaidPurchaseCancelsTheGoldShopAndAsksForAnInterstitial()
	{
		int gold = UserData.Instance.gold;
		// The market is unpaid by default, so buying 11 is expected to hide the passed shop and
		// show an interstitial while gold stays the same.
		List<string> events = InterstitialEvents(() => IAPManager.Instance.Purchase("11", shop));
		Assert.False(shop.activeSelf);
		Assert.Contains(AdmobEvent.onAdOpened, events);
		Assert.Equal(gold, UserData.Instance.gold);
		// Shows the shared shop again for later tests.
		shop.SetActive(true);
	}

	[Fact]
	public void UnknownOrMalformedIdAsksNothing()
	{
		// 99 has no MoneyGold row and x is not a number; the output is expected to name each, with
		// no market purchase started.
		string output = Output(() => { IAPManager.Instance.Purchase("99", shop); IAPManager.Instance.Purchase("x", shop); });
		Assert.Contains("no id:99 in MoneyGold", output);
		Assert.Contains("'x'", output);
		Assert.DoesNotContain("onMarketPurchaseStarted", output);
	}

	[Fact]
	public void PaidPurchaseGivesWhatTheItemHolds()
	{
		// Carries both MoneyGoldShop and LevelShop, so its purchase can be told apart from the
		// shared shop's: 759 expects it hidden and the shared shop still shown.
		GameObject levelShop = new GameObject("LevelShop");
		levelShop.AddComponent<MoneyGoldShop>();
		levelShop.AddComponent<LevelShop>();
		UserData user = UserData.Instance;
		int gold = user.gold;
		int packs11 = user.props.GetValueOrDefault(11), packs13 = user.props.GetValueOrDefault(13);
		// Sets the state the revive is expected to change, and deletes the saved file so 761
		// proves a new write.
		UIManager.gameState = UIManager.GameState.Pause;
		UIManager.shieldProp = 0;
		UIManager.useSkill = false;
		PlayerManager.playerState = PlayerManager.PlayerState.Normal;
		Time.timeScale = 0;
		File.Delete(GameData.Instance.userDataPath);
		// The finally block sets this back, so later tests see unpaid purchases again.
		StoreInventory.marketPays = true;
		string output;
		try
		{
			output = Output(() => IAPManager.Instance.Purchase("11", levelShop));
			IAPManager.Instance.Purchase("13", shop);
			IAPManager.Instance.Purchase("10", shop);
		}
		finally { StoreInventory.marketPays = false; }

		// Pack 11 is expected to add 4 of prop 11 and pack 13 one of prop 13; gold rises by the
		// rows' 100 and 500, 600 in all, while revive, at gold 0, adds nothing.
		Assert.Equal(packs11 + 4, user.props[11]);
		Assert.Equal(packs13 + 1, user.props[13]);
		Assert.Equal(gold + 100 + 500, user.gold);
		Assert.Contains("gold +100", output);
		Assert.False(levelShop.activeSelf);
		Assert.True(shop.activeSelf);
		Assert.Contains("gold:" + user.gold, File.ReadAllText(GameData.Instance.userDataPath));

		// The revive, id 10, is expected to set shield 1, Resurrection, state run, skill on and
		// timeScale 1.
		Assert.Equal(1.0f, UIManager.shieldProp);
		Assert.Equal(PlayerManager.PlayerState.Resurrection, PlayerManager.playerState);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.True(UIManager.useSkill);
		Assert.Equal(1.0f, Time.timeScale);
	}

	static MaterialFlash Player()
	{
		GameObject player = new GameObject("Player");
		// Inactive while MaterialFlash is added, so OnEnable comes only after the renderers are
		// set.
		player.SetActive(false);
		MaterialFlash flash = player.AddComponent<MaterialFlash>();
		flash.myRender = new MeshRenderer[] { new MeshRenderer() };
		flash.skinRender = new SkinnedMeshRenderer[] { new SkinnedMeshRenderer() };
		player.SetActive(true);
		return flash;
	}

	static void AssertColor(MaterialFlash flash, string name, Color color)
	{
		// Checks the same colour on both the mesh and the skinned renderer.
		Assert.Equal(color, flash.myRender[0].material.GetColor(name));
		Assert.Equal(color, flash.skinRender[0].material.GetColor(name));
	}

	[Fact]
	public void ChangeColorSetsEveryMaterial()
	{
		MaterialFlash flash = Player();
		AssertColor(flash, "_Color1", grey);
		// Index 2 is expected to give blue in _Color.
		flash.ChangeColor(2);
		AssertColor(flash, "_Color", Color.blue);
	}

	[Fact]
	public void FlashTurnsWhiteForATenthOfASecond()
	{
		MaterialFlash flash = Player();
		AssertColor(flash, "_Color1", grey);
		flash.Flash();
		AssertColor(flash, "_Color1", Color.white);
		Time.Advance(0.06f);
		// A Flash while one is running is expected to change nothing: grey is back at 0.12 s, when
		// the first flash's tenth of a second has passed.
		flash.Flash();
		Time.Advance(0.06f);
		AssertColor(flash, "_Color1", grey);

		// A second flash, had it started at 0.06 s, would end at 0.16 s, inside this one.
		flash.Flash();
		// Once the earlier flash has ended, a new one is expected to work again: white at 0.06 s
		// and grey by 0.12 s.
		Time.Advance(0.06f);
		AssertColor(flash, "_Color1", Color.white);
		Time.Advance(0.06f);
		AssertColor(flash, "_Color1", grey);
	}
}
