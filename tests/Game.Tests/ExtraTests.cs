/*
 * Covers smaller scene scripts one by one: eel idle animation, the server notice download, manta
 * movement and sprite trails, animation triggers on touch, screenshots, a delayed sprite follower,
 * a LINQ logger, a wandering test animal, SimpleLogger and the saved item list. Most tests boot a
 * fresh Game, build GameObjects by hand with obj, and advance frames with Player.step or
 * Player.wait, counting 60 frames to a second. The notice test runs a local HttpListener on a
 * background task and steps frames until the download settles.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtraTests
{
	// Boots with both eels (112 goma, 113 yellow) placed in the tank.
	static Game eels(bool goods)
	{
		// Seed 5 fixes the random draws. The callback adds decorations 112 and 113 and makes each
		// ACTIVE before the first frames, so both eels are in the tank at boot; getLastInsertId
		// gives the row just added.
		return new Game().boot(seed: 5, before: g => {
			SaveWrapper.setBool(KeyDefine.TUTO_FIRST_GET_GOODS, goods);
			var items = Game.find<UserItemModel>();
			foreach (var master in new[] { 112, 113 }) {
				items.addItemData(master, MasterService.TYPE.DECORATION);
				items.setItemDataStatus(items.getLastInsertId(), UserItemModel.STATUS.ACTIVE);
			}
		});
	}

	// The eel sprite names shown over some seconds.
	static HashSet<string> eelFrames(float seconds)
	{
		var seen = new HashSet<string>();
		// Runs seconds * 60 single frames (20 s gives 1200) and collects every eel's sprite name
		// after each one; the set keeps only distinct names.
		for (int i = 0; i < seconds * 60; i++) {
			Player.step();
			foreach (var a in UnityEngine.Object.FindObjectsOfType<Anago>()) seen.Add(a.GetComponent<SpriteRenderer>().sprite.name);
		}
		return seen;
	}

	[Fact]
	public void eelsMoveThroughTheirFramesWhileIdle()
	{
		eels(true);
		var seen = eelFrames(20);
		// More than two distinct names per kind shows that eel went through several frames, not
		// just one pose.
		foreach (var kind in new[] { "goma", "yellow" }) Assert.True(seen.Count(s => s.StartsWith("Sprite/anago/" + kind + "_anago")) > 2, string.Join(",", seen));
	}

	[Fact]
	public void eelsKeepStillUnlessIdleWithGoods()
	{
		var game = eels(false);
		// Without the first goods, both eels hold frame 01; sorting makes the check independent of
		// the order in which FindObjectsOfType returns them.
		Assert.Equal(new[] { "Sprite/anago/goma_anago01", "Sprite/anago/yellow_anago01" }, eelFrames(15).OrderBy(s => s));
		SaveWrapper.setBool(KeyDefine.TUTO_FIRST_GET_GOODS, true);
		// In layout mode, the eels stay still even with goods set, so only the two names are seen.
		game.run("click LayoutButton");
		Assert.Equal(2, eelFrames(15).Count);
		// Saving the layout leaves layout mode, and the eels animate again.
		game.run("click SaveButton");
		Assert.True(eelFrames(15).Count > 2);
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's local position of zero, so it
	/// sits at its parent's origin.
	/// </summary>
	static GameObject obj(string name, GameObject parent = null, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Receives the notice by method name through NotificationCenter and keeps the response from
	/// the notification's data table.
	/// </summary>
	class NoticeCatcher : MonoBehaviour
	{
		public ServerNotifyModel.Response got;
		void onServerNotifyModel(NotificationCenter.Notification n) { got = (ServerNotifyModel.Response)n.data["response"]; }
	}

	[Fact]
	public void serverNoticeComesInTheDevicesLanguage()
	{
		// Binding port 0 lets the OS pick a free port; the listener is stopped again so
		// HttpListener can take that port for url.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/", body = "", asked = null;
		free.Stop();
		var http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		int served = 0;
		// Serves each request with 404 while body is empty, otherwise with 200 and the body,
		// recording the path asked and counting answers. Closing the listener in finally makes
		// GetContext throw, which ends the loop.
		Task.Run(() => {
			try {
				while (true) {
					var c = http.GetContext();
					asked = c.Request.Url.PathAndQuery;
					c.Response.StatusCode = body == "" ? 404 : 200;
					c.Response.Close(Encoding.UTF8.GetBytes(body), false);
					served++;
				}
			} catch (Exception) { }
		});
		// Requests the notice and runs frames until it is posted, or 1 s after it was served.
		ServerNotifyModel.Response request(string ja, string en = "Hello")
		{
			// The triple-$ raw string leaves single braces as JSON and fills only {{{en}}} and
			// {{{ja}}}. A null ja leaves body empty, which the server answers with 404.
			body = ja == null ? "" : $$$"""{"id":"1","show_count":2,"en":{"title":"News","message":"{{{en}}}"},"ja":{"title":"お知らせ","message":"{{{ja}}}"}}""";
			var catcher = new GameObject("Catcher").AddComponent<NoticeCatcher>();
			NotificationCenter.DefaultCenter.AddObserver(catcher, "onServerNotifyModel");
			int before = served;
			ServerNotifyModel.Instance.request(new ServerNotifyModel.Request { api_url = url + "notice", app_id = "x" });
			var clock = Stopwatch.StartNew();
			Stopwatch since_served = null;
			// The loop stops once the notice arrives, after 5 s in all, or 1 s after the server
			// answered. A request that posts nothing therefore returns null about a second after
			// it is served; the sleep gives the background download time between frames.
			while (catcher.got == null && clock.ElapsedMilliseconds < 5000 && (since_served == null || since_served.ElapsedMilliseconds < 1000)) {
				if (since_served == null && served != before) since_served = Stopwatch.StartNew();
				Player.step();
				Thread.Sleep(5);
			}
			return catcher.got;
		}
		try {
			// With Japanese as the device language, the ja title and message are used, together
			// with show_count 2.
			new Game().boot(language: SystemLanguage.Japanese);
			var got = request("こんにちは");
			Assert.Equal("/notice?app_id=x", asked);
			Assert.Equal(("お知らせ", "こんにちは", 2), (got.title, got.message, got.show_count));
			// An empty message in the device's language posts nothing.
			Assert.Null(request(""));
			new Game().boot();
			// On an English device, the en message is used even though ja is empty, and an empty
			// en message posts nothing even with ja set.
			Assert.Equal("Hello", request("").message);
			Assert.Null(request("x", ""));
			// a failed download posts nothing
			Assert.Null(request(null));
			// The 404 makes the download fail, and an 'Error:' line is printed instead of a
			// notice.
			Assert.True(Game.printed("Error:"));
		} finally {
			http.Close();
		}
	}

	[Fact]
	public void mantaFollowsATapAndTrailsItsSprites()
	{
		var game = new Game().boot();
		var manta = obj("Manta", null, typeof(SpriteRenderer), typeof(Animator));
		var mouth = obj("Mouth", manta).transform;
		var trail = new[] { "Manta02", "Manta03" }.Select(n => obj(n, manta, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
		// The manta starts on sprite a and switches to b after 45 frames; the trail pieces copy it
		// with a delay.
		manta.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "a" };
		manta.AddComponent<Manta.Test.MantaMoveTest>().mousePosition = mouth;
		Player.wait(45 / 60f);
		manta.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "b" };
		game.run("tap 1 1");
		Assert.Equal(("a", "a"), (trail[0].sprite.name, trail[1].sprite.name));
		Player.wait(25 / 60f);
		// 25 frames after the tap, the first piece has taken b while the second still shows a, so
		// the second lags behind the first.
		Assert.Equal(("b", "a"), (trail[0].sprite.name, trail[1].sprite.name));
		game.run("wait 3");
		Assert.Equal("b", trail[1].sprite.name);
		// After 3 s, the mouth is within 0.11 of the tapped point (1, 1), and the body is turned
		// to between 300 and 359 degrees.
		Assert.True(Vector3.Distance(mouth.position, new Vector3(1, 1, 0)) <= 0.11f);
		Assert.InRange(manta.transform.eulerAngles.z, 300f, 359f);
		// LookAt2D turns a sprite's forward (up or right) to the target
		var looker = new GameObject("Looker").transform;
		// A target straight above the origin, with up as forward, needs no turn, so z is 0.
		looker.LookAt2D(new Vector3(0, 1, 0), Vector2.up);
		Assert.Equal(0f, looker.eulerAngles.z, 0.01f);
		// The mouth sits near (1, 1), 45 degrees from the right axis, so with right as forward z
		// comes out at about 45.
		looker.LookAt2D(mouth, Vector2.right);
		Assert.Equal(45f, looker.eulerAngles.z, 0.5f);
	}

	[Fact]
	public void animeChangeCyclesItsTriggersOnTouches()
	{
		var game = new Game().boot();
		var go = new GameObject("Anime", typeof(Animator));
		// Two taps give three triggers, the list starting over after turn: swim, turn, then swim
		// again.
		go.AddComponent<Manta.Test.AnimeChange>().triggers = new[] { "swim", "turn" };
		game.run("wait 0.1", "tap 2.5 -4.5", "wait 0.2", "tap 2.5 -4.5");
		Assert.Equal(new[] { "swim", "turn", "swim" }, go.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void moveTestPutsItsMouseOnTheTarget()
	{
		new Game().boot();
		new GameObject("Target").transform.position = new Vector3(1, 2, 0);
		var mover = obj("Mover");
		mover.transform.position = new Vector3(-3, 0, 0);
		var mouse = obj("Mouse", mover).transform;
		mouse.localPosition = new Vector3(0.5f, 0.5f, 0);
		mover.AddComponent<MoveTest>();
		// One frame moves the mover so its child Mouse lands on (1, 2); with the mouse's (0.5,
		// 0.5) offset and no rotation, the mover ends at (0.5, 1.5).
		Player.step();
		Assert.Equal(new Vector3(1, 2, 0), mouse.position);
	}

	[Fact]
	public void screenShotTestSavesFramesPerTouch()
	{
		var game = new Game().boot();
		new GameObject("Shooter").AddComponent<ScreenShotTest>();
		// The first touch saves four frames, 1_1 to 1_4, within its 0.25 s, and the second starts
		// a new series at 2_1; files go under the game's data folder.
		game.run("tap 2.5 -4.5", "wait 0.25", "tap 2.5 -4.5", "wait 0.15");
		foreach (var f in new[] { "1_1", "1_2", "1_3", "1_4", "2_1" }) Assert.True(File.Exists(Path.Combine(game.data, "screenShot" + f + ".png")), f);
	}

	[Fact]
	public void fadeFollowShowsTheTargetTwentyFramesLate()
	{
		new Game().boot();
		var lead = obj("Lead", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		lead.sprite = new Sprite { name = "a" };
		var follower = obj("Follower", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		follower.gameObject.AddComponent<FadeFollowAnimation>().targetSpriteRenderer = lead;
		// For the first 19 frames the follower has no sprite; the next step makes 20.
		Player.wait(19 / 60f);
		Assert.Null(follower.sprite);
		Player.step();
		lead.sprite = new Sprite { name = "b" };
		// The lead switches to b right after that frame; 19 frames later the follower still shows
		// a and takes b on the 20th, so it copies the sprite from 20 frames back.
		Player.wait(19 / 60f);
		Assert.Equal("a", follower.sprite.name);
		Player.step();
		Assert.Equal("b", follower.sprite.name);
	}

	[Fact]
	public void linqTestLogsTheItemsOverTwo()
	{
		new Game().boot();
		new GameObject("Linq").AddComponent<LinqTest>();
		Player.step();
		// Only the last line printed after one frame is checked.
		Assert.Equal("3", Player.printed.Last());
	}

	[Fact]
	public void testAnimalControllerIdlesThenWandersAndStopsForFood()
	{
		new Game().boot(seed: 3);
		var c = new GameObject("TestAnimal").AddComponent<Seahorse.TestAnimalController>();
		// The animal stays at the origin for 2.9 s and has moved by 3.4 s.
		Player.wait(2.9f);
		Assert.Equal(Vector3.zero, c.transform.position);
		Player.wait(0.5f);
		Assert.NotEqual(Vector3.zero, c.transform.position);
		// With food set, the position reached after one frame holds for a whole second.
		c.targetFood = obj("Food");
		Player.step();
		var at = c.transform.position;
		Player.wait(1f);
		Assert.Equal(at, c.transform.position);
		// After the food is destroyed, the animal still holds its spot for another 2.9 s.
		UnityEngine.Object.Destroy(c.targetFood);
		Player.wait(2.9f);
		Assert.Equal(at, c.transform.position);
	}

	[Fact]
	public void simpleLoggerKeepsOneLogPerNameNewestShownFirst()
	{
		new Game().boot();
		var log = Tack.SimpleLogger.getInstance("t4");
		Assert.Same(log, Tack.SimpleLogger.getInstance("t4"));
		log.info("a");
		log.error("b");
		var text = obj("Log").AddComponent<Text>();
		// RenderLog writes the newest entry first, while getLogs keeps the order of writing; each
		// entry carries its level prefix and a trailing newline.
		log.RenderLog(text);
		Assert.Equal("[ERR] b\n[INFO] a\n", text.text);
		Assert.Equal(new[] { "[INFO] a\n", "[ERR] b\n" }, log.getLogs());
	}

	[Fact]
	public void itemListIsKeptAndABrokenListStartsOver()
	{
		var game = new Game().boot();
		var items = Game.find<UserItemModel>();
		items.addItemData(102, MasterService.TYPE.DECORATION);
		int id = items.getLastInsertId();
		items.setItemDataPosition(id, 1.5f, -2f);
		game.restart();
		// After the restart, the row with the same id comes back with its master id and position.
		var row = Game.find<UserItemModel>().getItemListAll().Single(r => (int)r["id"] == id);
		Assert.Equal((102, 1.5f, -2f), ((int)row["master_id"], (float)row["position_x"], (float)row["position_y"]));
		// a stored list that does not read back counts as empty: the first items are made again
		new Game().boot(before: g => PlayerPrefs.SetString(KeyDefine.USER_ITEM_DB, "broken"));
		// The boot above writes plain text under the list key straight through PlayerPrefs, so it
		// does not read back; the list then holds only the starting items 401 and 501.
		Assert.Equal(new[] { 401, 501 }, Game.find<UserItemModel>().getItemListAll().Select(r => (int)r["master_id"]));
	}
}
