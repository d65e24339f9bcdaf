// The main scene and its prefabs, built the way the editor's scene file would lay them out: the
// objects, names, tags, components, field values and button wiring that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.UI;
using ObroLin;
using SimpleJSON;

/// <summary>
/// Builds the main scene in code, object by object, and registers prefabs under resource paths.
/// load first resets Player onto the data folder and then hands _build to Player.loadScene.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// Each entry becomes a button in the OtherAppCanvas view, named and labelled by the string,
	/// whose click calls OtherAppRow.onClickButton with that button's object.
	/// </summary>
	public static readonly string[] OTHER_APPS = { "seahorse", "hakofugu", "manta", "dolphin", "umigame", "sunfish", "dugong" };

	/// <summary>Resets the engine onto a data folder, then builds and loads the scene.</summary>
	public static void load(string data_path, RuntimePlatform platform, SystemLanguage language, int seed)
	{
		Player.reset(data_path, platform, language, seed);
		Player.loadScene(_build);
	}

	private static void _build()
	{
		// The MainCamera tag is what lets Camera.main find it on the next line. At z -10 it looks
		// onto objects at z 0, and Commands converts tap and drag points through it.
		_object("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		Camera.main.transform.position = new Vector3(0, 0, -10);
		_object("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));

		// Models and Managers are plain parents; FindObjectOfType, as AnimalController uses for
		// GrowModel and FoodManager, finds the components wherever they sit.
		var models = _object("Models", null).transform;
		_object("GrowModel", models, typeof(GrowModel));
		_object("PointModel", models, typeof(PointModel));
		_object("SettingModel", models, typeof(SettingModel));
		_object("UserItemModel", models, typeof(UserItemModel));
		_object("AccountingModel", models, typeof(AccountingModel));

		var managers = _object("Managers", null).transform;
		// The UI managers and the shop are kept so later buttons can target them and their prefab
		// fields can be filled.
		var grow_ui = _object("GrowUIManager", managers, typeof(GrowUIManager)).GetComponent<GrowUIManager>();
		var layout_ui = _object("LayoutUIManager", managers, typeof(LayoutUIManager)).GetComponent<LayoutUIManager>();
		_object("LayoutManager", managers, typeof(LayoutManager));
		var shop = _object("ShopManager", managers, typeof(ShopManager)).GetComponent<ShopManager>();
		_object("FoodManager", managers, typeof(FoodManager)).GetComponent<FoodManager>().foodPrefab = _foodPrefab();
		_object("WaterManager", managers, typeof(WaterManager));
		_object("DialogManager", managers, typeof(DialogManager));
		_object("TickerManager", managers, typeof(Sick.TickerManager)).GetComponent<Sick.TickerManager>().tickerPrefab = _tickerPrefab();
		_object("RewardManager", managers, typeof(RewardManager));
		_object("TreasureManager", managers, typeof(TreasureManager)).GetComponent<TreasureManager>().treasurePrefab = _treasurePrefab();
		_object("GestureManager", managers, typeof(GestureManager));
		_object("PurchaseManager", managers, typeof(Sick.PurchaseManager));
		var ad = _object("ADService", managers, typeof(ADService)).GetComponent<ADService>();
		ad.nend_intersitial_plugin = Player.prefab(() => _object("NendAdInterstitial", null, typeof(NendUnityPlugin.AD.NendAdInterstitial)));
		ad.adsetting_prefabs = new[] { _adSettingPrefab() };
		grow_ui.nameInputPanelPrefab = _nameInputPanelPrefab();
		shop.shopMenuPrefab = _shopMenuRowPrefab();
		shop.shopItemPrefab = _shopItemRowPrefab();
		shop.shopIAPPrefab = _shopIAPRowPrefab();

		_object("GameService", null, typeof(GameService));

		// The pet is tagged Player and drawn at 0.15 scale, so its 6 by 8 collider covers 0.9 by
		// 1.2 world units.
		var animal = _object("Animal", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(SeahorseController));
		animal.tag = "Player";
		animal.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
		animal.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/seahorse");
		animal.GetComponent<BoxCollider2D>().size = new Vector2(6f, 8f);
		// The Mouse child sits at local (-2.5, 2.5), which at scale 0.15 is (-0.375, 0.375) world
		// units from the pet's centre; AnimalController steers by a child of this name.
		_object("Mouse", animal.transform).transform.localPosition = new Vector3(-2.5f, 2.5f, 0f);

		var canvas = _ui("Canvas", null);
		var common = _ui("CommonView", canvas);
		_text("NameText", common, "");
		_text("PointText", common, "");
		var status = _ui("StatusView", canvas);
		_text("DaysText", status, "");
		_text("SizeText", status, "");
		// Each gauge gets a text named after it, FullnessText or CleanessText, and a child Slider.
		foreach (var gauge in new[] { "Fullness", "Cleaness" }) {
			var g = _ui(gauge, status);
			_text(gauge + "Text", g, "");
			_ui("Slider", g).gameObject.AddComponent<Slider>();
		}
		var buttons = _ui("ButtonView", canvas);
		// The label is the name without "Button", e.g. FoodButton shows "Food"; each click calls
		// GrowUIManager.onClickButton with the button's own object.
		foreach (var name in new[] { "FoodButton", "CleanButton", "PictureButton", "LayoutButton", "ConfigButton", "ViewButton", "ReviewButton", "ADButton" }) {
			var b = _button(name, buttons, name.Replace("Button", ""), grow_ui, "onClickButton");
			// These two buttons get a Badge component and the child text named Badge that
			// Badge.setBadge looks up, starting at "0".
			if (name == "PictureButton" || name == "ReviewButton") {
				b.gameObject.AddComponent<Badge>();
				_text("Badge", b.transform, "0");
			}
		}
		// ViewModePanel has an empty label, so Commands lists it without one.
		_button("ViewModePanel", canvas, "", grow_ui, "onClickButton");
		var layout_menu = _ui("LayoutMenuView", canvas);
		foreach (var name in new[] { "SaveButton", "UndoButton", "ShopButton", "RestoreButton" }) {
			_button(name, layout_menu, name.Replace("Button", ""), layout_ui, "onClickButton");
		}

		// The sort buttons sit under SortCanvas/Container and call onClickSortButton rather than
		// onClickButton.
		var sort = _ui("Container", _ui("SortCanvas", null));
		foreach (var name in new[] { "OkButton", "DeleteButton", "MostFrontButton", "MostBackButton", "FrontButton", "BackButton" }) {
			_button(name, sort, name.Replace("Button", ""), layout_ui, "onClickSortButton");
		}

		// The three shop canvases share one layout: a View with a uTweener, a header with
		// HeaderText and a BackButton whose uPlayTween targets that tweener, and
		// ScrollView/Content. While the tweener is not played forward, Commands treats the whole
		// View as off the screen.
		foreach (var name in new[] { "MenuCanvas", "ItemCanvas", "IAPCanvas" }) {
			var view = _ui("View", _ui(name, null));
			var tweener = view.gameObject.AddComponent<uTools.uTweener>();
			var head = _ui("HeadContainer", view);
			_text("HeaderText", head, "");
			var back = _button("BackButton", head, "Back", layout_ui, "onClickButton");
			back.gameObject.AddComponent<uTools.uPlayTween>().tweenTarget = tweener;
			_ui("Content", _ui("ScrollView", view));
			if (name == "MenuCanvas") {
				// LayoutMenuView's ShopButton also plays the menu canvas's tweener; FindChild
				// works here because that button was built above.
				layout_menu.FindChild("ShopButton").gameObject.AddComponent<uTools.uPlayTween>().tweenTarget = tweener;
				var movie = _ui("MovieButton", head, typeof(MovieButtonWrapper)).gameObject;
				// This overload puts Button, Image and label on the existing MovieButton object
				// and passes null, not the button's object, to MovieButtonWrapper.onClickButton.
				_button(movie, "Movie", movie.GetComponent<MovieButtonWrapper>(), "onClickButton", null);
			}
		}

		var other_view = _ui("View", _ui("OtherAppCanvas", null));
		var other_tweener = other_view.gameObject.AddComponent<uTools.uTweener>();
		var other_row = other_view.gameObject.AddComponent<OtherAppRow>();
		// OtherAppRow sits on the view itself, so every app button calls the same component.
		foreach (var app in OTHER_APPS) _button(app, other_view, app, other_row, "onClickButton");
		// With no target this BackButton gets no click listener; only its uPlayTween acts on the
		// view.
		_button("BackButton", other_view, "Back", null, null).gameObject.AddComponent<uTools.uPlayTween>().tweenTarget = other_tweener;

		_ui("DialogCanvas", _ui("Canvases", null));

		Player.register("Prefabs/UIs/DialogView", _dialogPrefab());
		Player.register("Prefabs/Items/DecorationBase", _decorationPrefab());
		Player.register("Prefabs/NCMB/PushNotificationManager", Player.prefab(() => _object("PushNotificationManager", null)));
		// Every item in item_master except decorations gets a sprite prefab under "Prefabs/Items/"
		// plus its prefab_name, using the sprite of the same name under "Sprite/".
		var items = JSON.Parse(((TextAsset)Resources.Load("Jsons/item_master")).text);
		for (int i = 0; i < items.Count; i++) {
			if (items[i]["type"].AsInt == (int)MasterService.TYPE.DECORATION) continue;
			// Declared inside the loop, so each factory closure keeps its own name; a variable
			// declared outside the loop would leave every factory with the last item's name.
			string prefab_name = items[i]["prefab_name"];
			Player.register("Prefabs/Items/" + prefab_name, Player.prefab(() => _sprite(prefab_name, null, "Sprite/" + prefab_name)));
		}
	}

	private static GameObject _object(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		// Passing false keeps the local position, rotation and scale as set, instead of
		// recomputing them against the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	private static Transform _ui(string name, Transform parent, params Type[] components)
	{
		// One slot more than given, with RectTransform first: for _ui(name, parent, typeof(Text))
		// the object gets RectTransform, then Text.
		var types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		return _object(name, parent, types).transform;
	}

	private static Text _text(string name, Transform parent, string text)
	{
		var t = _ui(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	private static GameObject _sprite(string name, Transform parent, string sprite_path)
	{
		var go = _object(name, parent, typeof(SpriteRenderer));
		go.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite_path);
		return go;
	}

	/// <summary>A button whose click calls target.method(the button's object), as the scene wires it.</summary>
	private static Button _button(string name, Transform parent, string label, Component target, string method)
	{
		var go = _ui(name, parent).gameObject;
		// The button passes its own GameObject, so one shared handler receives which button was
		// clicked.
		return _button(go, label, target, method, go);
	}

	private static Button _button(GameObject go, string label, Component target, string method, object argument)
	{
		var button = go.AddComponent<Button>();
		go.AddComponent<Image>();
		// The label child is always named Text, the name Commands reads for a label and skips in
		// its screen listing.
		_text("Text", go.transform, label);
		// A null target leaves the button without any listener.
		if (target != null) button.onClick.AddPersistentListener(target, method, argument);
		return button;
	}

	private static GameObject _dialogPrefab()
	{
		return Player.prefab(() => {
			var view = _ui("DialogView", null, typeof(DialogUI));
			var container = _ui("Container", view);
			_text("TitleText", container, "");
			_text("MessageText", container, "");
			_button("Button", container, "", null, null);
			_ui("Image", container, typeof(Image), typeof(LayoutElement));
			return view.gameObject;
		});
	}

	private static GameObject _decorationPrefab()
	{
		// Built once: every DecorationBase the factory below builds gets this same focus prefab
		// through LayoutObject.focusPrefab.
		var focus = Player.prefab(() => {
			var go = _object("Focus", null, typeof(Focus));
			_sprite("DragArea", go.transform, "Sprite/focus");
			return go;
		});
		return Player.prefab(() => {
			var go = _object("DecorationBase", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(LayoutObject));
			go.GetComponent<LayoutObject>().focusPrefab = focus;
			return go;
		});
	}

	private static GameObject _foodPrefab()
	{
		return Player.prefab(() => {
			var go = _sprite("Food", null, "Sprite/food");
			// Collider and scale are both 0.3, so the food's collider spans 0.09 world units on
			// each side.
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
			go.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
			go.AddComponent<Food>();
			return go;
		});
	}

	private static GameObject _tickerPrefab()
	{
		return Player.prefab(() => {
			var ticker = _ui("Ticker", null, typeof(Image), typeof(Sick.Ticker));
			// The Ticker tag goes on the root; its text sits under Panel/Text.
			ticker.tag = "Ticker";
			_text("Text", _ui("Panel", ticker), "");
			return ticker.gameObject;
		});
	}

	private static GameObject _treasurePrefab()
	{
		return Player.prefab(() => {
			var go = _sprite("Treasure", null, "Sprite/treasure");
			go.AddComponent<BoxCollider2D>();
			go.AddComponent<Animator>();
			go.AddComponent<Treasure>();
			// Order 100 draws the treasure above sprites with lower sorting orders.
			go.GetComponent<SpriteRenderer>().sortingOrder = 100;
			return go;
		});
	}

	private static GameObject _nameInputPanelPrefab()
	{
		return Player.prefab(() => {
			var panel = _ui("NameInputPanel", null, typeof(NameInputPanel));
			var component = panel.GetComponent<NameInputPanel>();
			var field = _ui("InputField", panel, typeof(InputField)).GetComponent<InputField>();
			// OnTextChange gets no fixed argument, unlike the two buttons below, which pass "ok"
			// or "cancel" to the one OnButtonClick.
			field.onValueChanged.AddPersistentListener(component, "OnTextChange");
			component.inputField = field;
			_button(_ui("NameOkButton", panel).gameObject, "ok", component, "OnButtonClick", "ok");
			_button(_ui("NameCancelButton", panel).gameObject, "cancel", component, "OnButtonClick", "cancel");
			return panel.gameObject;
		});
	}

	private static GameObject _shopMenuRowPrefab()
	{
		return Player.prefab(() => {
			var row = _ui("ShopMenuRow", null, typeof(ShopMenuRow), typeof(uTools.uPlayTween));
			// The whole row is the button and passes the row's object; its NameText child also
			// serves as the row's label for Commands.
			_button(row.gameObject, "", row.GetComponent<ShopMenuRow>(), "onClickButton", row.gameObject);
			_ui("Image", row, typeof(Image));
			_text("NameText", row, "");
			_text("NoticeText", row, "");
			return row.gameObject;
		});
	}

	private static GameObject _shopItemRowPrefab()
	{
		return Player.prefab(() => {
			var row = _ui("ShopItemRow", null, typeof(ShopItemRow));
			row.tag = "ItemRow";
			var component = row.GetComponent<ShopItemRow>();
			_ui("Image", row, typeof(Image));
			_ui("StarImage", row, typeof(Image));
			_text("NameText", row, "");
			_text("HaveText", row, "");
			// Both buttons call the same ShopItemRow.onClickButton, each with its own object; with
			// the row's NameText beside them, Commands can name them as NAME/BuyButton.
			_button("BuyButton", row, "", component, "onClickButton");
			_button("LayoutButton", row, "", component, "onClickButton");
			_text("NoticeText", row, "");
			return row.gameObject;
		});
	}

	private static GameObject _shopIAPRowPrefab()
	{
		return Player.prefab(() => {
			var row = _ui("ShopIAPRow", null, typeof(ShopIAPRow));
			row.tag = "IAPRow";
			_ui("Image", row, typeof(Image));
			_text("NameText", row, "");
			_text("DescriptionText", row, "");
			// The IAP row's BuyButton gets no listener here.
			_button("BuyButton", row, "", null, null);
			return row.gameObject;
		});
	}

	/// <summary>Every network's setting, with made-up IDs.</summary>
	private static GameObject _adSettingPrefab()
	{
		// One banner prefab, shared by every ADSetting the factory below builds.
		var banner = Player.prefab(() => _object("NendAdBanner", null, typeof(NendUnityPlugin.AD.NendAdBanner)));
		return Player.prefab(() => {
			// A single object carries all six setting components; each IOS_ field and its AN_
			// counterpart get different strings.
			var go = _object("ADSetting", null, typeof(NendSetting), typeof(ImobileSetting), typeof(UnityAdsSetting), typeof(MaioSetting), typeof(ADGSetting), typeof(AppLovinSetting));
			var nend = go.GetComponent<NendSetting>();
			nend.BANNER_PREFAB = banner;
			nend.IOS_INTERSTITIAL = new NendSetting.InterstitialAccount { API_KEY = "nend-ios-key", SPOT_ID = "nend-ios-spot" };
			nend.AN_INTERSTITIAL = new NendSetting.InterstitialAccount { API_KEY = "nend-an-key", SPOT_ID = "nend-an-spot" };
			var imobile = go.GetComponent<ImobileSetting>();
			imobile.IOS_BANNER = new ImobileSetting.BannerAccount { PARTNER_ID = "p1", MEDIA_ID = "m1", SPOT_ID = "imobile-ios-banner" };
			imobile.AN_BANNER = new ImobileSetting.BannerAccount { PARTNER_ID = "p2", MEDIA_ID = "m2", SPOT_ID = "imobile-an-banner" };
			imobile.IOS_INTERSTITIAL = new ImobileSetting.InterstitialAccount { PARTNER_ID = "p1", MEDIA_ID = "m1", SPOT_ID = "imobile-ios-inter" };
			imobile.AN_INTERSTITIAL = new ImobileSetting.InterstitialAccount { PARTNER_ID = "p2", MEDIA_ID = "m2", SPOT_ID = "imobile-an-inter" };
			imobile.IOS_FULLSCREEN = new ImobileSetting.FullscreenInterstitialAccount { PARTNER_ID = "p1", MEDIA_ID = "m1", SPOT_ID = "imobile-ios-fullscreen" };
			imobile.AN_FULLSCREEN = new ImobileSetting.FullscreenInterstitialAccount { PARTNER_ID = "p2", MEDIA_ID = "m2", SPOT_ID = "imobile-an-fullscreen" };
			imobile.IOS_POPUP = new ImobileSetting.PopupAccount { PARTNER_ID = "p1", MEDIA_ID = "m1", SPOT_ID = "imobile-ios-popup" };
			imobile.AN_POPUP = new ImobileSetting.PopupAccount { PARTNER_ID = "p2", MEDIA_ID = "m2", SPOT_ID = "imobile-an-popup" };
			go.GetComponent<UnityAdsSetting>().movieAccount = new UnityAdsSetting.MovieAccount { IOS_ID = "unityads-ios", AN_ID = "unityads-an" };
			var maio = go.GetComponent<MaioSetting>();
			maio.IOS_ACCOUNT = new MaioSetting.MovieAccount { MEDIA_ID = "maio-ios-media", SPOT_ID = "maio-ios-spot" };
			maio.AN_ACCOUNT = new MaioSetting.MovieAccount { MEDIA_ID = "maio-an-media", SPOT_ID = "maio-an-spot" };
			var adg = go.GetComponent<ADGSetting>();
			adg.BANNER = new ADGSetting.BannerAccount { IOS_ID = "adg-ios-banner", AN_ID = "adg-an-banner" };
			adg.INTERSTITIAL = new ADGSetting.InterstitialAccount { IOS_ID = "adg-ios-inter", AN_ID = "adg-an-inter" };
			var applovin = go.GetComponent<AppLovinSetting>();
			applovin.IOS_ACCOUNT = new AppLovinSetting.Account { SDK_KEY = "applovin-ios-key" };
			applovin.AN_ACCOUNT = new AppLovinSetting.Account { SDK_KEY = "applovin-an-key" };
			return go;
		});
	}
}
