/*
 * Checks the shop and the master data through the booted game. It covers the menu list built from
 * the menu masters, buying backgrounds, music and lights with points, the in-app purchase rows and
 * restore, and the item and supply master lookups. Tests click through MenuCanvas and IAPCanvas by
 * button paths. They then compare the points label, the dialog message, spawned clones, printed
 * audio and ad lines, and saved item counts. Store purchases grant nothing until
 * StandardPurchasingModule.approvePurchases is set to true.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Returns null when no DialogUI is found, so the absence of a dialog can be asserted.
	/// </summary>
	static string dialogMessage()
	{
		var dialog = Game.find<DialogUI>();
		return dialog == null ? null : dialog.transform.FindChild("Container/MessageText").GetComponent<Text>().text;
	}

	static string points() => Game.text("Canvas/CommonView/PointText");

	/// <summary>
	/// This is an exact match, so only plays of that one sound are counted, not its stops.
	/// </summary>
	static int plays(string sound) => Player.printed.Count(l => l == "[Audio] play Sounds/" + sound);

	[Fact]
	public void shopListsBuysPlacesAndRemoves()
	{
		// 60 points pay for CoralReef (60 to 30) and WaveWaltz (30 to 10), which leaves too few
		// for Moonlight.
		var g = new Game().boot(before: _ => SaveWrapper.setInt(KeyDefine.POINT_KEY, 60));
		g.run("click LayoutButton", "click ShopButton");
		var menus = MasterService.Instance.getMenuMasterList();
		var content = GameObject.Find("MenuCanvas/View/ScrollView/Content").transform;
		var names = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).name);
		// The content is one IAP row, one row per menu master in master order, then the other-apps
		// row.
		Assert.Equal(new[] { "IAPRow" }.Concat(Enumerable.Repeat("MenuRow", menus.Count)).Append("OtherAppRow"), names);
		// The header shows owned items out of 12: 2 at boot is 16.7%, and after two purchases 4 is
		// 33.3%.
		Assert.Contains("16.7% (2/12)", Game.text("MenuCanvas/View/HeadContainer/HeaderText"));

		// each category lists its masters
		for (int i = 0; i < menus.Count; i++) {
			g.run("click " + menus[i]["english_name"]);
			// Rows must match the masters of the menu's type and deco_type, in the same order, by
			// prefab name.
			var expected = MasterService.Instance.getItemMasterListFromType((MasterService.TYPE)menus[i]["type"].AsInt, menus[i]["deco_type"]);
			var rows = GameObject.FindGameObjectsWithTag("ItemRow").Select(r => r.transform.FindChild("NameText").GetComponent<Text>().text);
			Assert.Equal(expected.Select(m => m["prefab_name"].Value), rows);
			g.run("click HeadContainer/BackButton");
		}

		// a second background replaces the first
		g.run("click Backgrounds", "click CoralReef/BuyButton", "wait 0.1");
		Assert.Equal("30 pt", points());
		// Backgrounds appear as clones named after their prefab, and buying one removes the clone
		// shown before.
		Assert.NotNull(GameObject.Find("CoralReef(Clone)"));
		Assert.Null(GameObject.Find("BlueSea(Clone)"));

		// music: bought plays, removed from its row stops, placed again plays
		g.run("click ShopButton", "click Music", "click WaveWaltz/BuyButton");
		Assert.Equal(1, plays("WaveWaltz"));
		Assert.Contains("33.3% (4/12)", Game.text("MenuCanvas/View/HeadContainer/HeaderText"));
		// Clicking the row's layout button twice removes the music and places it again, so a stop
		// is printed and the play count goes from 1 to 2.
		for (int i = 0; i < 2; i++) {
			g.run("click ShopButton", "click Music", "click WaveWaltz/LayoutButton");
		}
		Assert.True(Game.printed("[Audio] stop Sounds/WaveWaltz"));
		Assert.Equal(2, plays("WaveWaltz"));
		Assert.Equal("10 pt", points());

		// at max count the points are not even checked: no dialog, nothing spent
		g.run("click ShopButton", "click Backgrounds", "click CoralReef/BuyButton");
		Assert.Null(dialogMessage());
		// Master 402 is CoralReef, so the owned count stays at one.
		Assert.Equal(1, Game.find<UserItemModel>().getCountItemFromMaster(402));

		// too few points: the shortage dialog, offline its hint text
		g.run("click HeadContainer/BackButton", "click Lights", "click Moonlight/BuyButton");
		// The expected text comes from StringManager, not from a literal.
		Assert.Equal(StringManager.Instance.get("POINT_SHORTAGE_MESSAGE"), dialogMessage());
		g.run("click CANCEL", "wait 1");
		// When the device reports no network, the same purchase shows the message about ways to
		// get points instead.
		Application.internetReachability = NetworkReachability.NotReachable;
		g.run("click Moonlight/BuyButton");
		Assert.Equal(StringManager.Instance.get("POINT_HOWTOGET_MESSAGE"), dialogMessage());
		Assert.Equal("10 pt", points());
		// Master 201 is not added with either dialog.
		Assert.Equal(0, Game.find<UserItemModel>().getCountItemFromMaster(201));
	}

	[Fact]
	public void inAppPurchasesGrantOnlyWhenApproved()
	{
		var g = new Game().boot();
		g.run("click LayoutButton", "click ShopButton", "click IAPRow");
		var rows = GameObject.FindGameObjectsWithTag("IAPRow").Select(r => r.transform.FindChild("NameText").GetComponent<Text>().text);
		Assert.Equal(new[] { "StarterPack", "Point100", "Point500", "Point1200", "Point3000" }, rows);

		// the store answers unpaid
		g.run("click Point100/BuyButton");
		// Purchases are not yet approved, so the store's reply adds no points.
		Assert.Equal("10 pt", points());

		StandardPurchasingModule.approvePurchases = true;
		g.run("click Point500/BuyButton");
		// Point500 adds 500 to the starting 10.
		Assert.Equal("510 pt", points());
		g.run("click StarterPack/BuyButton");
		// The starter pack turns ads off at once and hides the banner; its button text then reads
		// the purchased label.
		Assert.True(Game.find<AccountingModel>().isHideAds());
		Assert.True(Game.printed("[nend] banner hidden"));
		Assert.Equal(StringManager.Instance.get("UI_IAP_PURCHACED"), UnityEngine.Object.FindObjectsOfType<Text>()
			.Last(t => t.text == "StarterPack").transform.parent.FindChild("BuyButton/Text").GetComponent<Text>().text);

		// restore gives the starter pack back, but no points
		SaveWrapper.setBool("is_startar_unlocked", false);
		// With the unlock flag cleared by hand, restore sets it again, while the points stay at
		// 510.
		g.run("click RestoreButton");
		Assert.True(SaveWrapper.getBool("is_startar_unlocked"));
		Assert.Equal("510 pt", points());
		g.run("click IAPCanvas/View/HeadContainer/BackButton");
		Assert.DoesNotContain("IAPCanvas", Commands.screen());

		// ads stay off after a restart
		g.restart();
		// No banner or interstitial output after the restart means the hide-ads state has to
		// survive it.
		ObroLin.ADService.Instance.showInterstitial();
		Assert.False(Game.printed("banner shown"));
		Assert.False(Game.printed("Show Interstitial"));
	}

	[Fact]
	public void masterDataFindsItemsAndSupplies()
	{
		new Game().boot();
		var master = MasterService.Instance;
		Assert.Equal("CoralReef", master.getItemMaster(402)["prefab_name"].Value);
		// Unknown ids give null for items and supplies alike.
		Assert.Null(master.getItemMaster(999));
		// Lists follow master id order. An empty deco_type matches the backgrounds but no
		// decorations.
		Assert.Equal(new[] { 101, 102, 103 }, master.getItemMasterListFromType(MasterService.TYPE.DECORATION, "plant").Select(m => m["master_id"].AsInt));
		Assert.Equal(new[] { 401, 402 }, master.getItemMasterListFromType(MasterService.TYPE.BACKGROUND, "").Select(m => m["master_id"].AsInt));
		Assert.Empty(master.getItemMasterListFromType(MasterService.TYPE.DECORATION, ""));
		// getSupplyMaster(3141) returns the row whose master_id is 102, so it is not looked up by
		// master id.
		Assert.Equal(102, master.getSupplyMaster(3141)["master_id"].AsInt);
		Assert.Null(master.getSupplyMaster(1234));
	}
}
