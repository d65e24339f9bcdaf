/*
 * Checks how the pet's gauges, age and size follow saved times, and how feeding, cleaning, death,
 * swimming, touch gestures and pause reminders behave. pet returns a before callback that saves
 * both gauges, the time each last changed and the birth time, all counted back from now with past,
 * so the boot starts from a returning pet. Screen values are read from the status texts, tickers
 * from objects tagged Ticker, and taps are sent as commands built by tap.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

public class GrowTests
{
	const string FULL = "Canvas/StatusView/Fullness/FullnessText", CLEAN = "Canvas/StatusView/Cleaness/CleanessText";

	/// <summary>
	/// Formats a time `hours` before now as the binary string the save keys hold.
	/// </summary>
	static string past(double hours) => DateUtil.toBinaryStr(DateUtil.getNow().AddHours(-hours));

	// A pet past its first boot: saved gauges, saved hoursAgo, and its age in days.
	static Action<Game> pet(float fullness, float cleaness, double hoursAgo = 0, double days = 0) => g => {
		SaveWrapper.setBool(KeyDefine.IS_FIRST_BOOT, false);
		SaveWrapper.setFloat(KeyDefine.FULLNESS_KEY, fullness);
		SaveWrapper.setFloat(KeyDefine.CLEANESS_KEY, cleaness);
		SaveWrapper.setString(KeyDefine.FULLNESS_MODIFIED_KEY, past(hoursAgo));
		SaveWrapper.setString(KeyDefine.CLEANESS_MODIFIED_KEY, past(hoursAgo));
		SaveWrapper.setString(KeyDefine.LIFETIME_KEY, past(days * 24));
	};

	static string[] tickers() => GameObject.FindGameObjectsWithTag("Ticker")
		.Select(t => t.transform.FindChild("Panel/Text").GetComponent<UnityEngine.UI.Text>().text).ToArray();

	/// <summary>
	/// Invariant keeps '.' as the decimal point in the command text, whatever the culture.
	/// </summary>
	static string tap(Vector3 p) => FormattableString.Invariant($"tap {p.x} {p.y}");

	[Fact]
	public void timeAwayDecaysAndGrows()
	{
		var g = new Game().boot();
		Assert.Empty(tickers()); // no size saved before the first boot
		// fed a day ago, cleaned two days ago; the pet is ten days old
		SaveWrapper.setString(KeyDefine.FULLNESS_MODIFIED_KEY, past(24));
		SaveWrapper.setString(KeyDefine.CLEANESS_MODIFIED_KEY, past(48));
		SaveWrapper.setString(KeyDefine.LIFETIME_KEY, past(240));
		// Both gauges start at 70 on a first boot: 70 - 25 for one day and 70 - 2 × 12.5 for two
		// days both give 45.
		g.restart();
		Assert.Equal("45%", Game.text(FULL)); // 25 a day
		Assert.Equal("45%", Game.text(CLEAN)); // 12.5 a day
		// Ten days old shows as 11 days, since a new pet is on day 1. Ten days also brings 100 cm,
		// 50 more than at birth, announced on a single ticker.
		Assert.Equal("11 days", Game.text("Canvas/StatusView/DaysText"));
		Assert.Equal("Tatsu (100.0cm)", Game.text("Canvas/CommonView/NameText"));
		Assert.StartsWith("Grew 50", Assert.Single(tickers()));
	}

	[Fact]
	public void sizeGrowsBySegments()
	{
		var g = new Game().boot(before: pet(70, 70));
		// Each age is saved and given 0.6 s of play to reach the name text. Sizes run from 50 cm
		// at birth to 75 at 5 days, 100 at 10, 150 at 55, 200 at 100, 450 at 365 and 650 at 1000,
		// and stop at 660 by 10000 days.
		foreach (var (days, size) in new[] { (0, "50.0"), (5, "75.0"), (10, "100.0"), (55, "150.0"), (100, "200.0"),
			(365, "450.0"), (1000, "650.0"), (10000, "660.0"), (20000, "660.0") }) {
			SaveWrapper.setString(KeyDefine.LIFETIME_KEY, past(days * 24));
			g.run("wait 0.6");
			Assert.Equal($"Tatsu ({size}cm)", Game.text("Canvas/CommonView/NameText"));
		}
	}

	[Theory]
	[InlineData(10f, 80f, 48, "70%")] // fullness runs out over two days
	[InlineData(100f, 0f, 0, "100%")] // a dirty tank; init keeps a fullness of 99 or more
	public void deathDialogStartsANewPet(float fullness, float cleaness, int hoursAgo, string fullnessAfter)
	{
		// Both cases are five days old and named Bob. In the first, two days at 25 a day take
		// fullness from 10 to 0; the second starts with cleanliness at 0.
		var g = new Game().boot(before: g => { pet(fullness, cleaness, hoursAgo, 5)(g); SaveWrapper.setString(KeyDefine.NAME_KEY, "Bob"); });
		Assert.Contains("0%", new[] { Game.text(FULL), Game.text(CLEAN) });
		Assert.Equal("Bob has gone back to the sea...", Game.text("DialogView(Clone)/Container/TitleText"));
		// While the death dialog is up, the pet is gone from the scene.
		Assert.Null(GameObject.Find("Animal"));
		// OK replaces the pet with a new one, as on a first boot.
		g.run("click OK", "wait 1");
		Assert.NotNull(GameObject.Find("Animal"));
		Assert.Equal(GameService.STATE.NONE, GameService.state);
		Assert.Equal("Tatsu (50.0cm)", Game.text("Canvas/CommonView/NameText"));
		Assert.Equal("1 days", Game.text("Canvas/StatusView/DaysText"));
		Assert.Equal(fullnessAfter, Game.text(FULL));
		Assert.Equal("70%", Game.text(CLEAN));
	}

	[Fact]
	public void feedingAndMissedFood()
	{
		// Seed 3 fixes where the pet swims; FoodButton drops one food near the top.
		var g = new Game().boot(seed: 3).run("click FoodButton");
		var food = GameObject.Find("food");
		Assert.Equal(5f, food.transform.position.y, 1);
		g.run("wait 8");
		Assert.True(food == null); // eaten before it reached the bottom
		Assert.NotEqual(Vector3.zero, GameObject.Find("Animal").transform.position);
		// One food raises fullness from 70 into the range 79.9 to 85; the text rounds up, so 80.2
		// would show as 81%.
		float full = SaveWrapper.getFloat(KeyDefine.FULLNESS_KEY);
		Assert.InRange(full, 79.9f, 85f);
		Assert.Equal(Mathf.CeilToInt(full) + "%", Game.text(FULL));
		// layout mode hides the pet: the food falls past the bottom and is removed uneaten
		g.run("click FoodButton", "click LayoutButton", "wait 31");
		Assert.Equal(0, Game.find<FoodManager>().getFoodCount());
		Assert.Null(GameObject.Find("food"));
		g.run("click SaveButton");
		// Back from layout, fullness is no higher than before, since nothing was eaten.
		Assert.True(SaveWrapper.getFloat(KeyDefine.FULLNESS_KEY) <= full);
	}

	[Fact]
	public void crossing99GivesOnePointOnce()
	{
		var g = new Game().boot(before: pet(95, 70)).run("click FoodButton", "wait 8");
		// 95 plus one food reaches 100 and crosses 99, adding 1 point to the starting 10; a second
		// food at 100 adds none, and the ticker shows the message only once.
		Assert.Equal("100%", Game.text(FULL));
		Assert.Equal("11 pt", Game.text("Canvas/CommonView/PointText"));
		g.run("click FoodButton", "wait 8");
		Assert.Equal("11 pt", Game.text("Canvas/CommonView/PointText"));
		Assert.Equal("Full! Got 1 pt", Assert.Single(Game.find<Sick.TickerManager>().messageList));
	}

	[Fact]
	public void cleanButtonFillsCleanliness()
	{
		new Game().boot().run("click CleanButton", "wait 1");
		Assert.Equal("100%", Game.text(CLEAN));
		// The saved value may sit just under 100 after the second of play, yet the text rounds it
		// up to 100%.
		Assert.InRange(SaveWrapper.getFloat(KeyDefine.CLEANESS_KEY), 99.9f, 100f);
	}

	[Fact]
	public void petIdlesSwimsInBoundsReactsAndGrows()
	{
		var g = new Game().boot(before: pet(70, 70, 0, 10));
		var animal = GameObject.Find("Animal").transform;
		Assert.Equal(Vector3.zero, animal.position); // idles first
		// The sprite's y scale follows GrowModel's scale. x is compared by size only, since its
		// sign may change with facing, and 0.3 goes with 100 cm at ten days.
		Assert.Equal(Game.find<GrowModel>().getScale(), animal.localScale.y, 4);
		Assert.Equal(0.3f, Mathf.Abs(animal.localScale.x), 3); // 100 cm
		var seen = new List<Vector3>();
		// 600 steps of 0.1 s make a minute of swimming, which must visit more than 100 distinct
		// points, each inside the movable bounds.
		for (int i = 0; i < 600; i++) {
			g.run("wait 0.1");
			seen.Add(animal.position);
		}
		Assert.True(seen.Distinct().Count() > 100);
		Assert.All(seen, p => Assert.True(p.x >= GameService.MOVABLE_MIN_X && p.x <= GameService.MOVABLE_MAX_X
			&& p.y >= GameService.MOVABLE_MIN_Y && p.y <= GameService.MOVABLE_MAX_Y, p.ToString()));
		Assert.DoesNotContain("Reaction", animal.GetComponent<Animator>().triggers);
		// Tapping the pet's current spot fires its Reaction trigger.
		g.run(tap(animal.position), "wait 0.5");
		Assert.Contains("Reaction", animal.GetComponent<Animator>().triggers);
	}

	public class GestureLog : MonoBehaviour
	{
		public List<Hashtable> seen = new List<Hashtable>();
		/// <summary>
		/// The observer registers in Awake, which runs when AddComponent adds it, so the first
		/// gesture is caught.
		/// </summary>
		void Awake() { NotificationCenter.DefaultCenter.AddObserver(this, "onGesture"); }
		void onGesture(NotificationCenter.Notification n) { seen.Add(n.data); }
	}

	[Fact]
	public void gesturesTellSingleDoubleAndGround()
	{
		var g = new Game().boot();
		var log = new GameObject("GestureLog").AddComponent<GestureLog>();
		var animal = GameObject.Find("Animal");
		var at = animal.transform.position;
		// a double tap at human speed, 0.2 s apart
		g.run(tap(at), "wait 0.5", tap(at), "wait 0.2", tap(at), "wait 0.5", "tap 2.5 -4.8", "wait 0.2");
		// Four taps give three gestures. The first is a single on the pet; the second and third,
		// 0.2 s apart, count as one double; the tap at (2.5, -4.8) hits no object, so its
		// gameObject is null.
		Assert.Equal(3, log.seen.Count);
		Assert.Equal(animal, log.seen[0]["gameObject"]);
		Assert.Equal(GestureManager.TYPE.SINGLE, log.seen[0]["type"]);
		Assert.True(Vector3.Distance(at, (Vector3)log.seen[0]["vector3"]) < 0.01f);
		Assert.Equal(animal, log.seen[1]["gameObject"]);
		Assert.Equal(GestureManager.TYPE.DOUBLE, log.seen[1]["type"]);
		Assert.Null(log.seen[2]["gameObject"]);
		Assert.Equal(GestureManager.TYPE.SINGLE, log.seen[2]["type"]);
		Assert.True(Vector3.Distance(new Vector3(2.5f, -4.8f, 0), (Vector3)log.seen[2]["vector3"]) < 0.01f);
	}

	[Theory]
	[InlineData(70.01f, 70.01f, "Tatsu is getting hungry 1152|Tatsu is starving 3456|Tatsu's tank is dirty 5761")]
	[InlineData(30.01f, 15f, "Tatsu is starving 1152")] // already under 50 % and 20 %: no reminder
	public void pauseSchedulesReminders(float fullness, float cleaness, string expected)
	{
		// Pausing, resuming and pausing again lists each reminder only once, so the schedule from
		// the first pause does not stay.
		new Game().boot(before: pet(fullness, cleaness)).run("pause", "resume", "pause");
		var now = DateTime.Now;
		// Each entry is the reminder text plus its minutes from now. Fullness falls 25 a day, so
		// from 70.01 it takes about 1152 minutes to lose 20.01 and reach 50, and about 3456 to
		// reach 10; from 30.01 the same drop reaches 10 at 1152. Cleanliness at 12.5 a day takes
		// about 5761 minutes to go from 70.01 to 20.
		var got = NotificationServices.scheduledLocalNotifications
			.Select(n => n.alertAction + " " + (int)Math.Round((n.fireDate - now).TotalMinutes));
		Assert.Equal(expected, string.Join("|", got));
	}
}
