/*
 * Checks the menu screens by sending commands through Do and reading the texts on the current
 * screen, the captured console log and the state manager. Each test starts from the fresh scene
 * that the base constructor builds with no prefs file. The options test calls Start again with a
 * real file to see settings survive a restart. The store tests trigger the purchase handler
 * directly, because buying through the screen never charges.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CyraRix;
using Soomla.Store;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartShowsTheMenuAndStartsEveryService()
	{
		// The base constructor has already built the scene and waited one second, so the menu is
		// up and every service's startup line is in the log.
		Assert.IsType<MainMenuState>(Current);
		Assert.IsType<TitleScreen>(Globals.screenManager.CurrentScreen);
		Assert.Equal("QUICK PLAY", Text("QuickPlayGame"));
		Assert.Equal("1.0.0", Text("version"));
		string started = log.ToString();
		Assert.Contains("[sound] playing menu music (loop)", started);
		Assert.Contains("[AdMob] banner shown", started);
		Assert.Contains("Authentication successful", started);
		Assert.Contains("Got 15 achievement descriptions", started);
		Assert.Contains("[Soomla] store initialised with 1 items", started);
		Assert.Contains("Music volume: 0.5", started);
		Assert.Contains("[Flurry] session started", started);
	}

	[Fact]
	public void CreditsOpenTheDeveloperPageAndGoBack()
	{
		Do("OpenCredits");
		Assert.IsType<CreditsScreen>(Globals.screenManager.CurrentScreen);
		Do("OpenMoreGames");
		// This line is the Application stub's log of the address, since OpenURL only logs.
		Assert.Contains("[Application] opening http://play.google.com/store/apps/developer", log.ToString());
		Do("OpenMenu");
		Assert.IsType<TitleScreen>(Globals.screenManager.CurrentScreen);
	}

	[Fact]
	public void LeaderboardsAndAchievementsOpenTheirUIs()
	{
		Do("OpenLeaderboards");
		Assert.Contains("[leaderboards UI]", log.ToString());
		Do("OpenAcheivements");
		Assert.Contains("[achievements UI]", log.ToString());
	}

	[Fact]
	public void OptionsChangeTheVolumesWhichLastToTheNextStart()
	{
		// GetTempFileName creates the file, so deleting it lets the first Start find no file and
		// show the defaults of 50% music and 75% effects.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Start(prefs);
		Do("OpenOptions");
		// Both sides use the current culture's P0 format, so the check holds whatever percent
		// style the machine uses.
		Assert.Equal(0.5f.ToString("P0"), Text("music"));
		Assert.Equal(0.75f.ToString("P0"), Text("sfx"));
		Do("music 0.3");
		Do("sfx 0.2");
		Assert.Equal(0.3f.ToString("P0"), Text("music"));
		Assert.Equal(0.2f, Globals.audioManager.SfxVolume);
		// Changing the effects volume plays a test sound at the new volume, formatted by
		// PlayOneShot's "0.##" as 0.2.
		Assert.Contains("[sound] sfx test at volume 0.2", log.ToString());
		Do("OpenMenu");
		Assert.IsType<MainMenuState>(Current);
		Engine.Quit();

		// Engine.Quit ends the first run, and this Start reads back the lines PlayerPrefs wrote on
		// every Set. The file can then be deleted, because Load has already read it.
		Start(prefs);
		File.Delete(prefs);
		// The value was stored as invariant text "0.3" and parses back to the same float, so exact
		// equality holds.
		Assert.Equal(0.3f, Globals.audioManager.MusicVolume);
		Do("OpenOptions");
		Assert.Equal(0.2f.ToString("P0"), Text("sfx"));
	}

	[Fact]
	public void TheStoreSellsTheAdRemovalButTheBillingStandInNeverCharges()
	{
		Do("OpenStore");
		Assert.Equal("Remove Ads (0.99)", Text("marketTitle"));
		Assert.StartsWith("Enjoy an ad-free", Text("marketDesc"));
		Assert.Equal("BUY", Text("BuyRemoveAds"));
		Do("BuyRemoveAds");
		Assert.IsType<StoreState>(Current);
		// Ads stay on after the buy command, and the screen stays in the store state.
		Assert.True(Globals.adManager.shouldShowAds);
		Do("RestorePurchases");
		Assert.IsType<MainMenuState>(Current);
		Assert.True(Globals.adManager.shouldShowAds);

		// The store's own purchase handler, as the market would call it for a paid purchase.
		HHZStoreManager.instance.onMarketPurchase(HHZStoreAssets.NO_ADS_LTVG, "token", new Dictionary<string, string>());
		Assert.False(Globals.adManager.shouldShowAds);
		Do("OpenStore");
		// Once ads are removed, the buy button's mesh is absent, so Text gives null and an "ADS
		// REMOVED" label shows instead.
		Assert.Null(Text("BuyRemoveAds"));
		Assert.Equal("ADS REMOVED", Text("purchased"));
		Do("OpenMenu");
		Assert.IsType<MainMenuState>(Current);
	}

	[Fact]
	public void AnAdRemovalAlreadyOwnedIsPickedUpAtStart()
	{
		// The scene is cleared and the item granted before Scene.Build, so the ad manager finds
		// the purchase while starting up rather than through a purchase event.
		Engine.Clear();
		StoreInventory.GiveItem(HHZStoreAssets.NO_ADS_LTVG.ItemId, 1);
		Scene.Build();
		Program.Wait(1);
		Assert.False(Globals.adManager.shouldShowAds);
	}
}
