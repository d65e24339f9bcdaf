/*
 * Drives the booted game through its main menu with scripted clicks, key presses and waits, then
 * checks the points label, printed log lines, shown objects and saved values. Helpers seed the
 * save before boot: ago turns an hour count into a past saved date, and aged makes the pet that
 * old and past its first boot, so reward intervals and day-based buttons can be set up. Reward
 * checks take the starting 10 points plus the Define constant. Input release is checked through
 * GameService.state going back to NONE after each config dialog exit.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string POINTS = "Canvas/CommonView/PointText";

	/// <summary>
	/// GameObject.Find returns only active objects, so this is false both for a missing object and
	/// for a hidden one.
	/// </summary>
	static bool shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>
	/// Saved dates use DateUtil's binary string form; a negative hour count would give a date in
	/// the future.
	/// </summary>
	static string ago(double hours) { return DateUtil.toBinaryStr(DateUtil.getNow().AddHours(-hours)); }

	// A pet born that many hours ago (past its first boot, which would start it afresh).
	static Action<Game> aged(double hours)
	{
		// It is returned as a boot hook so it can also be called inside a larger hook, as
		// pictureRewardFollowsTheInterval does.
		return _ => {
			SaveWrapper.setBool(KeyDefine.IS_FIRST_BOOT, false);
			SaveWrapper.setString(KeyDefine.LIFETIME_KEY, ago(hours));
		};
	}

	/// <summary>
	/// This is a substring match over everything printed so far. Comparing the count before and
	/// after a step shows whether that step printed any such line.
	/// </summary>
	static int count(string part) { return Player.printed.Count(l => l.Contains(part)); }

	/// <summary>
	/// The share text carries the pet's name, size, share URL and saved screenshot path. Only the
	/// first picture in an interval adds points.
	/// </summary>
	[Fact]
	public void pictureSharesAndRewardsOncePerInterval()
	{
		var g = new Game().boot().run("click PictureButton", "wait 1");
		string png = Path.Combine(g.data, "screenshot.png");
		Assert.True(File.Exists(png));
		Assert.True(Game.printed("[Share] My seahorse Tatsu is now 50cm! " + Define.SHARE_URL + " " + png));
		// Both operands are ints, so the sum is taken before " pt" is appended, as in the other
		// point checks.
		Assert.Equal(10 + Define.TWEET_REWARD_POINT + " pt", Game.text(POINTS));
		Assert.True(shown("Canvas/ButtonView") && !shown("Canvas/ViewModePanel"));
		// a second picture right after is shared but gives nothing
		g.run("click PictureButton", "wait 1");
		Assert.Equal(2, count("[Share]"));
		Assert.Equal(10 + Define.TWEET_REWARD_POINT + " pt", Game.text(POINTS));
	}

	// The share reward's interval, and the badge that shows it from day 2.
	[Theory]
	[InlineData(7, false)] // past the video interval, not the share one
	[InlineData(25, true)]
	public void pictureRewardFollowsTheInterval(double hours, bool rewarded)
	{
		// aged(30) is run inside this hook so that the share date set next is not overwritten.
		var g = new Game().boot(before: x => {
			aged(30)(x);
			SaveWrapper.setString(KeyDefine.LAST_REAWRD_SHARE_DATE, ago(hours));
		});
		// aged(30) puts the pet past its first day, so only the saved share date decides whether
		// the badge shows.
		Assert.Equal(rewarded, shown("Canvas/ButtonView/PictureButton/Badge"));
		g.run("click PictureButton", "wait 1");
		Assert.True(Game.printed("[Share]"));
		Assert.Equal(10 + (rewarded ? Define.TWEET_REWARD_POINT : 0) + " pt", Game.text(POINTS));
	}

	[Fact]
	public void rewardMovieGivesPointsAndHidesTheButton()
	{
		var g = new Game().boot().run("click ADButton", "click OK");
		Assert.False(shown("Canvas/ButtonView/ADButton")); // at once, so it can't be pressed again
		g.run("wait 1");
		Assert.True(Game.printed("[Unity Ads] movie played"));
		Assert.Equal(10 + Define.VIDEO_REWARD_POINT + " pt", Game.text(POINTS));
		Assert.Contains("Got " + Define.VIDEO_REWARD_POINT + " pt!", Commands.screen());
		Assert.False(shown("Canvas/ButtonView/ADButton"));
		// back once the interval has passed
		SaveWrapper.setString(KeyDefine.LAST_REWARD_VIDEO_DATE, ago(Define.VIDEO_REWARD_INTERVAL_HOUR - 0.5));
		// With the last reward dated half an hour inside the interval, a second of play still
		// leaves the button hidden.
		Player.wait(1);
		Assert.False(shown("Canvas/ButtonView/ADButton"));
		// At half an hour past the interval the button returns, so the boundary lies between these
		// two dates.
		SaveWrapper.setString(KeyDefine.LAST_REWARD_VIDEO_DATE, ago(Define.VIDEO_REWARD_INTERVAL_HOUR + 0.5));
		Player.wait(1);
		Assert.True(shown("Canvas/ButtonView/ADButton"));
	}

	[Fact]
	public void reviewOpensTheStoreAndGivesPointsLater()
	{
		// the day before, no button; seeded a day earlier, it shows
		var g = new Game().boot(before: aged(24 * (Define.REVIEW_REWARD_DATE - 1) - 1));
		Assert.False(shown("Canvas/ButtonView/ReviewButton"));
		// Moving the birth date two hours earlier crosses the day limit. If REVIEW_REWARD_DATE
		// were 3, the pet would go from 47 to 49 hours old; the one-second wait lets the menu show
		// the button.
		SaveWrapper.setString(KeyDefine.LIFETIME_KEY, ago(24 * (Define.REVIEW_REWARD_DATE - 1) + 1));
		g.run("wait 1", "click ReviewButton", "click OK", "wait 4");
		Assert.True(Game.printed("[OpenURL] " + Define.REVIEW_URL));
		// Four seconds after the store opens, no points have come yet. They arrive after another
		// second and a half.
		Assert.Equal("10 pt", Game.text(POINTS));
		g.run("wait 1.5");
		Assert.Equal(10 + Define.REVIEW_REWARD_POINT + " pt", Game.text(POINTS));
		Assert.Contains("Thank you! Got " + Define.REVIEW_REWARD_POINT + " pt.", Commands.screen());
		Assert.False(shown("Canvas/ButtonView/ReviewButton"));
	}

	[Fact]
	public void configRenamesResetsMutesAndQuits()
	{
		// At 50 hours old the pet is past day 1, so the reset below shows in the days text.
		var g = new Game().boot(before: aged(50));
		// The typed text holds a backslash-n between Ne and mo, and the saved name is expected as
		// Nemo. Cancel leaves the old name in place.
		g.run("click ConfigButton", "click Change Name", "type InputField Ne\\nmo", "click cancel", "wait 1");
		Assert.StartsWith("Tatsu (", Game.text("Canvas/CommonView/NameText"));
		g.run("click ConfigButton", "click Change Name", "type InputField Ne\\nmo", "wait 0.1", "click ok", "wait 1");
		Assert.Equal("Nemo", SaveWrapper.getString(KeyDefine.NAME_KEY));
		Assert.StartsWith("Nemo (", Game.text("Canvas/CommonView/NameText"));
		// reset: the pet starts over
		g.run("click ConfigButton", "click Let Go", "wait 0.5", "click OK", "wait 1");
		// After the reset the name, size and day count are back to those of a new pet.
		Assert.Equal("Tatsu (50.0cm)", Game.text("Canvas/CommonView/NameText"));
		Assert.Equal("1 days", Game.text("Canvas/StatusView/DaysText"));
		// sound settings survive a restart
		g.run("click ConfigButton", "click BGM OFF", "wait 0.5", "click ConfigButton", "click SE OFF", "wait 0.5");
		// Both mutes must come back from the save on restart; the BGM source is the first
		// AudioSource on the audio service.
		g.restart();
		Assert.True(Game.find<AudioControlService>().GetComponents<AudioSource>()[0].mute);
		// With SE muted, opening the config dialog must print no sound-effect line.
		int se = count("[Audio] se");
		g.run("click ConfigButton");
		Assert.Equal(se, count("[Audio] se"));
		Assert.NotNull(Commands.findButton("BGM ON"));
		Assert.NotNull(Commands.findButton("SE ON"));
		g.run("click CANCEL", "wait 1", "click ConfigButton", "click Privacy Policy", "wait 1", "click FoodButton");
		Assert.Equal(0, Game.find<FoodManager>().getFoodCount()); // refused behind the privacy dialog
		g.run("click OK", "wait 1");
		Assert.True(Game.printed("[OpenURL] https://policy.example/policy.php?lang=English"));
		g.run("click ConfigButton", "click Quit App", "wait 1");
		Assert.Contains("Quit the game?", Commands.screen());
		g.run("click OK");
		Assert.True(Player.quitRequested && Game.printed("[Quit]"));
	}

	// Every way out of the config dialog must unlock input again.
	[Theory]
	[InlineData("CANCEL")]
	[InlineData("Change Name", "ok")]
	[InlineData("Change Name", "cancel")]
	[InlineData("Let Go", "OK")]
	[InlineData("Let Go", "CANCEL")]
	[InlineData("BGM OFF")]
	[InlineData("SE OFF")]
	[InlineData("Privacy Policy", "OK")]
	[InlineData("Privacy Policy", "CANCEL")]
	[InlineData("Quit App", "CANCEL")]
	public void configExitsReturnToNone(params string[] clicks)
	{
		// Opening config puts GameService into WAIT. Each click comes after a half-second wait for
		// the dialog, and the final wait lets it close before NONE is expected.
		var g = new Game().boot().run("click ConfigButton");
		Assert.Equal(GameService.STATE.WAIT, GameService.state);
		foreach (var c in clicks) g.run("wait 0.5", "click " + c);
		g.run("wait 1");
		Assert.Equal(GameService.STATE.NONE, GameService.state);
		// The dialog must also be gone from the screen, not just the state reset.
		Assert.DoesNotContain("DialogView", Commands.screen());
	}

	[Fact]
	public void viewModeHidesAndBringsBackTheUi()
	{
		var g = new Game().boot().run("click ViewButton");
		Assert.False(shown("Canvas/StatusView") || shown("Canvas/ButtonView"));
		g.run("click ViewModePanel");
		Assert.True(shown("Canvas/StatusView") && shown("Canvas/ButtonView"));
		Assert.False(shown("Canvas/ViewModePanel"));
	}

	[Fact]
	public void backKeyOpensTheQuitDialog()
	{
		// Escape acts as the back key, and the half second lets the quit dialog open.
		var g = new Game().boot().run("key Escape", "wait 0.5");
		Assert.Contains("Quit the game?", Commands.screen());
		g.run("click CANCEL", "wait 1");
		Assert.DoesNotContain("Quit the game?", Commands.screen());
		// Cancelling the quit dialog must release input too.
		Assert.Equal(GameService.STATE.NONE, GameService.state);
		g.run("key Escape", "wait 0.5", "click OK");
		Assert.True(Player.quitRequested && Game.printed("[Quit]"));
	}

	[Fact]
	public void movieButtonOnIosGivesTwoToFivePoints()
	{
		var g = new Game().boot(RuntimePlatform.IPhonePlayer, seed: 3);
		// the back key is Android's only
		g.run("key Escape", "wait 0.5");
		Assert.DoesNotContain("Quit the game?", Commands.screen());
		g.run("click LayoutButton", "click ShopButton", "click MovieButton", "wait 1");
		Assert.True(Game.printed("[maio] movie played"));
		// The movie reward is random, so the gain over the starting 10 is checked only for its
		// range and for matching the dialog text.
		int got = Game.find<PointModel>().param.point - 10;
		Assert.InRange(got, 2, 5);
		Assert.Contains("Got " + got + " pt.", Commands.screen());
	}

	[Fact]
	public void otherAppButtonsOpenTheirLinks()
	{
		var g = new Game().boot().run("click LayoutButton", "click ShopButton", "click OtherAppRow");
		// Links are expected in OTHER_APPS order and numbered from 1, so the i-th button opens
		// link i + 1.
		for (int i = 0; i < MainScene.OTHER_APPS.Length; i++) {
			g.run("click " + MainScene.OTHER_APPS[i]);
			Assert.Equal("[OpenURL] http://links.example/app" + (i + 1), Player.printed.Last(l => l.StartsWith("[OpenURL]")));
		}
		// Exactly one link per button is opened; the shop and row clicks open none.
		Assert.Equal(MainScene.OTHER_APPS.Length, count("[OpenURL]"));
	}
}
