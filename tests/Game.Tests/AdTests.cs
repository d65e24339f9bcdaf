/*
 * Checks the ad and reward flows of a booted game: the banner, the idle interstitial, the popup
 * for an older pet, the falling treasure chest and its reward movie, the movie network a reward
 * button picks, and the AppLovin and ADG wrappers. Most checks look for lines printed through
 * Player. bornAgo and goods write save keys in boot's before callback. That callback runs after
 * the scene loads but before its first second of frames, so the scripts start from that saved
 * state.
 */
using System.Text.RegularExpressions;
using ObroLin;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Counts matching lines instead of testing that one exists, so a second interstitial would
	/// push the count past 1.
	/// </summary>
	static int count(string part) { return Player.printed.Count(l => l.Contains(part)); }

	// A pet born `hours` ago, past its first boot.
	static Game bornAgo(double hours, RuntimePlatform platform = RuntimePlatform.Android, int seed = 1)
	{
		// Clearing IS_FIRST_BOOT makes the boot treat this as a returning pet, and its birth time
		// is saved `hours` before now; for example, 25 gives a pet just past its first day.
		return new Game().boot(platform, seed: seed, before: g => {
			SaveWrapper.setBool(KeyDefine.IS_FIRST_BOOT, false);
			SaveWrapper.setString(KeyDefine.LIFETIME_KEY, DateUtil.toBinaryStr(DateUtil.getNow().AddHours(-hours)));
		});
	}

	[Fact]
	public void adsShowUntilTheyAreHidden()
	{
		// At 25 hours old, the banner and the i-mobile popup both show at boot; a fresh pet gets
		// no popup, as the next test shows.
		var game = bornAgo(25);
		Assert.True(Game.printed("[nend] banner shown"));
		Assert.True(Game.printed("[i-mobile] full screen ad shown: imobile-an-popup"));
		// Boot already ran 1 s, so 28 more makes 29 s idle with no interstitial; 2 more reaches 31
		// s, and exactly one appears.
		game.run("wait 28");
		Assert.False(Game.printed("[nend] interstitial shown"));
		game.run("wait 2");
		Assert.Equal(1, count("[nend] interstitial shown"));
		// Hiding ads takes the banner down at once, and another 31 idle seconds bring no second
		// interstitial.
		Game.find<AccountingModel>().setIsHideAds();
		Assert.True(Game.printed("[nend] banner hidden"));
		game.run("wait 31");
		Assert.Equal(1, count("[nend] interstitial shown"));
		// kept hidden after a restart: no banner, no popup
		game.restart();
		// The hidden state is read back from saved data on the restart, so neither the banner nor
		// any i-mobile ad appears.
		Assert.False(Game.printed("[nend] banner shown"));
		Assert.False(Game.printed("[i-mobile]"));
	}

	[Fact]
	public void noPopupOnDayOneAndATouchRestartsTheIdleCount()
	{
		var game = new Game().boot();
		Assert.False(Game.printed("[i-mobile]"));
		// The tap lands 21 s after boot began; 20 s later, at 41 s, no interstitial has shown, so
		// the tap restarted the idle count.
		game.run("wait 20", "tap 2 -4", "wait 20");
		Assert.False(Game.printed("[nend] interstitial shown"));
		// Another 11 s makes 31 s since the tap, past the point between 29 and 31 s idle where the
		// interstitial showed in the test above.
		game.run("wait 11");
		Assert.True(Game.printed("[nend] interstitial shown"));
	}

	static Game goods(double treasureHoursAgo)
	{
		return new Game().boot(before: g => {
			SaveWrapper.setBool(KeyDefine.TUTO_FIRST_GET_GOODS, true);
			// A value of 0 or less saves no last chest video date at all; chestRules uses this to
			// get a chest after 31 s.
			if (treasureHoursAgo > 0) SaveWrapper.setString(KeyDefine.LAST_TREASURE_VIDEO_DATE, DateUtil.toBinaryStr(DateUtil.getNow().AddHours(-treasureHoursAgo)));
		});
	}

	[Fact]
	public void aChestDropsAndOpensForPoints()
	{
		// The last chest movie was 1.1 hours ago, just over the hour a chest waits for, so 31 s of
		// play drops one.
		var game = goods(1.1).run("wait 30");
		var chest = Game.find<Treasure>();
		Assert.NotNull(chest);
		// The chest needs time to finish falling, since a tap while it falls is ignored; the tap
		// then opens its dialog, and OK plays the reward movie.
		game.run("wait 5.5", "tap -2 -2", "wait 0.5", "click OK", "wait 2");
		Assert.True(Game.printed("[Unity Ads] movie played"));
		var message = Game.text("Canvases/DialogCanvas/DialogView(Clone)/Container/MessageText");
		var m = Regex.Match(message, @"^Got (\d+) pt from the chest!$");
		Assert.True(m.Success, message);
		int won = int.Parse(m.Groups[1].Value);
		// The reward is 10 to 29 points, added to the 10 a new pet starts with; for example, a win
		// of 17 leaves 27.
		Assert.InRange(won, 10, 29);
		Assert.Equal(10 + won, Game.find<PointModel>().param.point);
		game.run("click OK", "wait 1");
		Assert.True(chest == null);
	}

	[Fact]
	public void chestRules()
	{
		// no chest before the first goods, nor within the hour
		new Game().boot().run("wait 31");
		Assert.Null(Game.find<Treasure>());
		// Half an hour since the last chest movie is still within the hour, so no chest drops.
		goods(0.5).run("wait 31");
		Assert.Null(Game.find<Treasure>());
		// a tap while it falls is ignored; Cancel removes it without points
		var game = goods(0).run("wait 31");
		var y = Game.find<Treasure>().transform.position.y;
		// Invariant formatting keeps '.' as the decimal point in the command text, whatever the
		// machine's culture.
		game.run(FormattableString.Invariant($"tap -2 {y}"), "wait 5");
		Assert.Null(Game.find<DialogUI>());
		// Once it has landed, a tap opens the dialog; Cancel removes the chest, keeps the starting
		// 10 points and plays no movie.
		game.run("tap -2 -2", "wait 0.5", "click Cancel", "wait 1");
		Assert.Null(Game.find<Treasure>());
		Assert.Equal(10, Game.find<PointModel>().param.point);
		Assert.False(Game.printed("[Unity Ads]"));
	}

	[Fact]
	public void rewardMovieNetworkFollowsThePetsAge()
	{
		// Boots a fresh iPhone pet one hour short of `days` full days, so 30 gives 719 hours. Seed
		// 3 fixes the random choice of network, then 20 reward button presses are counted per
		// network.
		int[] plays(int days, RuntimePlatform platform = RuntimePlatform.IPhonePlayer)
		{
			bornAgo(days * 24 - 1, platform, seed: 3);
			for (int i = 0; i < 20; i++) RewardMovieWrapper.playMovieByGrowUIButton();
			return new[] { count("[Unity Ads] movie played"), count("[maio] movie played") };
		}
		Assert.Equal(new[] { 20, 0 }, plays(30));
		// Past 30 days, the plays split between Unity Ads and maio, and every one of the 20 still
		// plays on one of them.
		var old = plays(31);
		Assert.True(old[0] > 0 && old[1] > 0 && old[0] + old[1] == 20);
		// Android sets up no secondary network.
		Assert.Equal(new[] { 20, 0 }, plays(31, RuntimePlatform.Android));
	}

	[Fact]
	public void appLovinEventsReachTheTickers()
	{
		new Game().boot();
		// Before an account is set and init runs, both show calls print nothing.
		AppLovinWrapper.showInterstisial();
		AppLovinWrapper.showRewardMovie();
		Assert.False(Game.printed("[AppLovin]"));
		// The account comes from the scene's AppLovinSetting; on the default Android platform, its
		// SDK key is the one checked.
		AppLovinWrapper.account = Game.find<AppLovinSetting>().getAccount();
		Assert.Equal("applovin-an-key", AppLovinWrapper.account.SDK_KEY);
		AppLovinWrapper.init();
		AppLovinWrapper.showInterstisial();
		AppLovinWrapper.showRewardMovie();
		Player.wait(0.5f);
		Assert.True(Game.printed("[AppLovin] interstitial shown"));
		Assert.True(Game.printed("[AppLovin] reward movie played"));
		var tickers = Game.find<Sick.TickerManager>().messageList;
		// Ad events reach the ticker in order: a reward movie loads, shows with its success
		// message, is hidden, and the next one loads. The hidden event is also written to the
		// default SimpleLogger.
		Assert.Equal(new[] { "LOADEDREWARDED", "リワード表示成功!", "HIDDENREWARDED", "LOADEDREWARDED" }, tickers);
		Assert.Contains("[INFO] HIDDENREWARDED\n", Tack.SimpleLogger.getInstance().getLogs());
	}

	[Fact]
	public void adgBannerAndInterstitialAfterFiveSeconds()
	{
		new Game().boot();
		// ADTest sets up the Android banner and interstitial itself: the banner is up by 4.5 s,
		// and the interstitial comes between 4.5 and 5.5 s.
		new GameObject("ADTest").AddComponent<ADTest>();
		Player.wait(4.5f);
		Assert.True(Game.printed("[ADG] banner shown: adg-an-banner at BOTTOM CENTER"));
		Assert.False(Game.printed("[ADG] interstitial shown"));
		Player.wait(1f);
		Assert.True(Game.printed("[ADG] interstitial shown: adg-an-inter"));

		new Game().boot(RuntimePlatform.IPhonePlayer);
		// The iPhone location ids are static fields set before the component is added, so it picks
		// them up; its banner shows with no frame run.
		ADGWrapper.IOSLocationID = "ios-banner";
		ADGWrapper.IOSInterLocationID = "ios-inter";
		new GameObject("ADGWrapper").AddComponent<ADGWrapper>();
		Assert.True(Game.printed("[ADG] banner shown: ios-banner"));
		// The wrapper also writes its result into the Text under the scene's Canvas.
		Assert.Equal("Success:ios-banner", GameObject.Find("Canvas").GetComponentInChildren<UnityEngine.UI.Text>().text);
		Player.wait(5.1f);
		Assert.True(Game.printed("[ADG] interstitial shown: ios-inter"));
	}
}
