/*
 * Runs app-wide flow as a singleton that persists across scenes. Start gathers the scene's models
 * and managers, initializes state on first boot, posts the size ticker and the onBoot
 * notification, sets up ads and enables the back key. Update shows an interstitial after 30 s
 * without a press and, on Android, opens a quit dialog on Escape. The static state and
 * is_escape_clickable keep that dialog from reopening. Pause, resume, onGrow and accounting
 * changes arrive through Unity callbacks and NotificationCenter observers.
 */
using UnityEngine;

using UnityEngine.UI;
using Tack;
using ObroLin;
using Sick;

public class GameService : SingletonMonoBehaviour<GameService>
{
	public Text debug;
	private float updateIntervalCount = 0f;
	/// <summary>
	/// Stays false until Start ends and while the quit dialog is open, so Update ignores Escape
	/// during those times.
	/// </summary>
	public static bool is_escape_clickable = false;

	// 移動可能限界サイズ
	public static float MOVABLE_MIN_X = -2.8f;
	public static float MOVABLE_MAX_X = 2.8f;
	public static float MOVABLE_MIN_Y = -3.5f;
	public static float MOVABLE_MAX_Y = 4.5f;

	private GrowModel growModel;
	private DialogManager dialogManager;
	private GrowUIManager growUIManager;
	private PointModel pointModel;
	private TickerManager tickerManager;
	private AccountingModel accountingModel;

	private float _idle_time = 0f;

	public enum STATE
	{
		NONE,
		WAIT,
	}

	public enum LAYOUT_STATE
	{
		NONE, 		// なし
		EDIT, 		// 設定モード
	}

	public static STATE state { get; private set;}
	public static LAYOUT_STATE layout_state { set; get; }

	private System.DateTime _pauseTime;

	private float AD_SHOW_INTERVAL_SEC = 45f;
	public bool isLangJa = true;

	public void Awake()
	{
		// A duplicate destroys only this component, leaving its GameObject in place, and returns
		// before registering any observer.
		if (this != Instance) {
			Destroy (this);
			return;
		}

		DontDestroyOnLoad (this.gameObject);

		// targetFrameRate only takes effect while vSync is off.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		isLangJa = Application.systemLanguage == SystemLanguage.Japanese;

		NotificationCenter.DefaultCenter.AddObserver (this, "onChangeAccountingModel");
	}

	void Start()
	{
		Tack.SingletonMonoBehaviour<GoogleAnalyticsService>.Instance.init ();
		NotificationCenter.DefaultCenter.AddObserver (this, "onGrow");

		// ロード
		growModel = GameObject.FindObjectOfType<GrowModel> ();
		dialogManager = GameObject.FindObjectOfType<DialogManager> ();
		growUIManager = GameObject.FindObjectOfType<GrowUIManager> ();
		tickerManager = GameObject.FindObjectOfType<TickerManager> ();
		pointModel = GameObject.FindObjectOfType<PointModel> ();
		accountingModel = GameObject.FindObjectOfType<AccountingModel> ();

		// 初回起動時処理
		if (SaveWrapper.getBool (KeyDefine.IS_FIRST_BOOT, true)) {
			SaveWrapper.setBool (KeyDefine.IS_FIRST_BOOT, false);
			growModel.init ();
		}
		this._sizeTicker ();
		this._notify ("onBoot");
		changeState (STATE.NONE);

		this._initializeAD ();
		Tack.SingletonMonoBehaviour<GoogleAnalyticsService>.Instance.SendEvent ("EVENT_BOOT", growModel.param.days);
		// FoodManager sets this flag on the first meal, so push notifications are set up only
		// after food has been eaten once.
		if (SaveWrapper.getBool (KeyDefine.TUTO_FIRST_FULLNESS)) {
			Instantiate (Resources.Load ("Prefabs/NCMB/PushNotificationManager"));
		}
		// 二日目から出せるように
		if (growModel.param.days >= 2) {
			Tack.SingletonMonoBehaviour<ADService>.Instance.showPopup ();
		}
		is_escape_clickable = true;
	}

	void Update()
	{
		if (GameService.layout_state == LAYOUT_STATE.NONE) {
			_idle_time += Time.deltaTime;
			// Any mouse press in the NONE layout resets the count, so the ad appears only after 30
			// s with no press.
			if (_idle_time >= 30f) {
				_idle_time = 0f;
				Tack.SingletonMonoBehaviour<ADService>.Instance.showInterstitial (100);
			}
			if (Input.GetMouseButtonDown (0)) {
				_idle_time = 0f;
			}
		} else {
			// The edit layout keeps the timer at zero, so time spent editing never counts toward
			// the ad.
			_idle_time = 0f;
		}
		if (is_escape_clickable == false) {
			return;
		}
		// GetKey stays true while Escape is held, but appQuit clears is_escape_clickable, so the
		// dialog is queued only once.
		if (GameUtil.isAndroid() && GameService.state == GameService.STATE.NONE && Input.GetKey(KeyCode.Escape)) {
			this.appQuit ();
		}
	}

	public void appQuit()
	{
		is_escape_clickable = false;
		// WAIT makes onGrow skip the death check until a dialog button is chosen.
		changeState (GameService.STATE.WAIT);
		var param = DialogManager.createParam();
		param.title = StringManager.Instance.get ("DIALOG_PLAY_INTERRUPTION_TITLE");
		param.message = StringManager.Instance.get ("DIALOG_PLAY_INTERRUPTION_MESSAGE");
		param.cancel_index = DialogManager.CANCEL_INDEX;
		param.buttonNames = new string[] {
			DialogManager.OK,
			DialogManager.CANCEL
		};
		param.callback = (s) => {
			switch (s) {
			case "OK":
				this.quit ();
				break;
			case "CANCEL":
			default:
				// Any result other than OK, including CANCEL, restores both flags so Escape works
				// again.
				is_escape_clickable = true;
				changeState (GameService.STATE.NONE);
				break;
			}
		};
		FindObjectOfType<DialogManager> ().add (param);
	}

	public void quit()
	{
		Application.Quit();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			this._pauseTime = DateUtil.getNow();
			// Notifications are scheduled from the current growModel each time the app goes to the
			// background.
			GrowPush.setNotifications (growModel);
		} else if(DateUtil.getPassedTime(this._pauseTime) >= 60) {
			Tack.SingletonMonoBehaviour<ADService>.Instance.showInterstitial (100);
		}
	}

	void onGrow()
	{
		if (state != GameService.STATE.WAIT) {
			if (growModel.param.is_dead) {
				Tack.SingletonMonoBehaviour<GoogleAnalyticsService>.Instance.SendEvent ("EVENT_DIE", growModel.param.days);
				_notify ("onDie");
			}
		}
	}

	private void _initializeAD()
	{
		Tack.SingletonMonoBehaviour<ADService>.Instance.useBanner (ADService.TYPE.NEND);
		Tack.SingletonMonoBehaviour<ADService>.Instance.useInterstitial (ADService.TYPE.NEND);
		Tack.SingletonMonoBehaviour<ADService>.Instance.useFullscreen (ADService.TYPE.IMOBILE);
		Tack.SingletonMonoBehaviour<ADService>.Instance.useMovie (ADService.TYPE.UNITY_ADS);
		if (GameUtil.isIOS ()) {
			Tack.SingletonMonoBehaviour<ADService>.Instance.useMovieSecondary (ADService.TYPE.MAIO);
		}
		// The banner is shown only when accountingModel does not report ads as hidden.
		if (accountingModel.isHideAds ()) {
			Tack.SingletonMonoBehaviour<ADService>.Instance.hideAds ();
		} else {
			Tack.SingletonMonoBehaviour<ADService>.Instance.showBanner ();
		}
		Tack.SingletonMonoBehaviour<ADService>.Instance.usePopup ();
	}

	private void onAppLovinEventReceived(string ev)
	{
		SimpleLogger.getInstance ("default").info (ev);
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			Debug.Log ("リワード表示成功");
			FindObjectOfType<TickerManager> ().add ("リワード表示成功!");
		} else if (ev.Contains ("LOADEDREWARDED")) {
			FindObjectOfType<TickerManager> ().add ("LOADEDREWARDED");
		} else if (ev.Contains ("LOADREWARDEDFAILED")) {
			FindObjectOfType<TickerManager> ().add ("LOADREWARDEDFAILED");
		} else if (ev.Contains ("HIDDENREWARDED")) {
			FindObjectOfType<TickerManager> ().add ("HIDDENREWARDED");
			// After a rewarded ad is dismissed, another is loaded so the next one is ready.
			AppLovin.LoadRewardedInterstitial ();
		}
	}

	private void _sizeTicker()
	{
		var diff = growModel.makeDiffSizeFromLastAndSave ();
		// Only growth is reported: with diff 3, the message is built from "3" and the size unit,
		// while a diff of 0 or less posts nothing.
		if (diff > 0) {
			var param = new string[] {
				diff.ToString(),
				StringManager.Instance.get ("SIZE_UNIT")		
			};
			var message = StringManager.Instance.get ("TICKER_LASTSIZE_MESSAGE", param);
			tickerManager.add (message);
		}
	}

	public static void changeState(STATE to_state)
	{
		state = to_state;
		switch (state) {
		case STATE.NONE:
			break;
		case STATE.WAIT:
			break;
		}
	}

	public static void changeLayoutState(LAYOUT_STATE to_state)
	{
		layout_state = to_state;
	}

	/**
	 * 課金による処理
	 */
	private void onChangeAccountingModel()
	{
		Tack.SingletonMonoBehaviour<ADService>.Instance.hideAds();
	}

	private void _notify(string n)
	{
		NotificationCenter.DefaultCenter.PostNotification (this, n); 
	}
}
