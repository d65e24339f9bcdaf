/*
 * Drives the main growing screen's UI. Awake caches scene objects, text and slider widgets and
 * sibling managers, and subscribes to the grow, death and point-change notifications that redraw
 * the status texts and the button bar. Button taps arrive through onClickButton, which routes by
 * the button's GameObject name. For most actions it does nothing unless GameService.state is NONE;
 * modal flows switch the state to WAIT and their dialog callbacks set it back. Rewards from an ad
 * video, a review or a shared picture are granted in asynchronous callbacks and saved through
 * SaveWrapper, which _renderButtonView reads to choose which buttons and badges to show.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Tack;
using Sick;

public class GrowUIManager : MonoBehaviour {

	/// <summary>
	/// Scene root, found by name in Awake; the view Transforms below are looked up beneath it, and
	/// each name-change panel is parented to it.
	/// </summary>
	private Transform canvas;
	private Transform commonView;
	private Transform statusView;
	private Transform buttonView;
	/// <summary>
	/// Full-screen panel shown during view and screenshot modes; a tap reported with this panel's
	/// name is handled by the ViewModePanel case, which leaves view mode.
	/// </summary>
	private Transform viewModePanel;

	private GameService gameService;
	private GrowModel growModel;
	private PointModel pointModel;
	private FoodManager foodManager;
	private WaterManager waterManager;
	private DialogManager dialogManager;
	private TickerManager tickerManager;
	private RewardManager rewardManager;

	private Text nameTextUI, daysTextUI, sizeTextUI, fullnessTextUI, cleanessTextUI, pointTextUI;
	private Slider fullnessSlider, cleannessSlider;

	/// <summary>
	/// Assigned in the Inspector, since Awake never looks it up; a new instance is created under
	/// the canvas for each rename.
	/// </summary>
	public GameObject nameInputPanelPrefab;

	private SettingModel settingModel;
	private LayoutUIManager layoutUIManager;
	/// <summary>
	/// Refers to the InputField of the most recently created name-input panel and is replaced on
	/// every _nameChange.
	/// </summary>
	private InputField inputField;

	/// <summary>
	/// Object tagged Player; switchLayoutMode hides it while layout editing is active.
	/// </summary>
	private GameObject animal;

	/// <summary>
	/// Lookups happen here so they are ready before Start calls _renderButtonView; if a named child
	/// is missing, FindChild returns null and the GetComponent call on it throws.
	/// </summary>
	void Awake()
	{
		// キャッシュ
		canvas = GameObject.Find("Canvas").transform;

		commonView  = canvas.FindChild("CommonView");
		statusView  = canvas.FindChild("StatusView");
		buttonView  = canvas.FindChild("ButtonView");

		viewModePanel = canvas.FindChild("ViewModePanel");

		gameService = FindObjectOfType<GameService>();
		growModel   = FindObjectOfType<GrowModel>();
		pointModel  = FindObjectOfType<PointModel>();

		waterManager = FindObjectOfType<WaterManager>();
		foodManager  = FindObjectOfType<FoodManager>();

		tickerManager  = FindObjectOfType<TickerManager>();
		dialogManager  = FindObjectOfType<DialogManager>();
		rewardManager = FindObjectOfType<RewardManager>();

		// Common
		nameTextUI  = commonView.FindChild("NameText").GetComponent<Text>();
		pointTextUI = commonView.FindChild("PointText").GetComponent<Text>();

		// Status
		daysTextUI           = statusView.FindChild("DaysText").GetComponent<Text>();
		sizeTextUI           = statusView.FindChild("SizeText").GetComponent<Text>();
		// Slash-separated names reach grandchildren, here the text and slider inside the Fullness
		// and Cleaness groups.
		fullnessTextUI       = statusView.FindChild("Fullness/FullnessText").GetComponent<Text>();
		cleanessTextUI       = statusView.FindChild("Cleaness/CleanessText").GetComponent<Text>();
		fullnessSlider       = statusView.FindChild("Fullness/Slider").gameObject.GetComponent<Slider>();
		cleannessSlider      = statusView.FindChild("Cleaness/Slider").gameObject.GetComponent<Slider>();

		layoutUIManager = GameObject.Find("LayoutUIManager").GetComponent<LayoutUIManager>();

		settingModel   = GameObject.Find("Models/SettingModel").GetComponent<SettingModel>();
		animal = GameObject.FindWithTag("Player");

		// These message names match the private handlers onGrow, onDie and onChangePoint further
		// down.
		NotificationCenter.DefaultCenter.AddObserver(this, "onGrow");
		NotificationCenter.DefaultCenter.AddObserver(this, "onDie");
		NotificationCenter.DefaultCenter.AddObserver(this, "onChangePoint");

		// Starts hidden; only _viewMode and _screenShotMode turn it on.
		viewModePanel.gameObject.SetActive(false);
	}

	void Start()
	{
		// Start runs after every Awake, so the button bar reflects the saved review flag and
		// ad-reward time as soon as the screen opens.
		_renderButtonView();
	}

	/// <summary>
	/// Single entry point for button taps: the tap sound always plays first, and a name with no
	/// matching case does nothing more.
	/// </summary>
	public void onClickButton(GameObject button)
	{
		SingletonMonoBehaviour<AudioControlService>.Instance.playSe("DROP_Designed_mono", 1f);
		switch (button.name)
		{
			case "FoodButton":
				// Each guard returns early while another flow holds the state, so a second tap
				// during a dialog or mode does nothing beyond the sound.
				if (GameService.state != GameService.STATE.NONE) { return; }
				foodManager.postFood();
				break;
			case "CleanButton":
				if (GameService.state != GameService.STATE.NONE) { return; }
				StartCoroutine(waterManager.execClean());
				break;
			case "PictureButton":
				if (GameService.state != GameService.STATE.NONE) { return; }
				_pictureAndTweet();
				break;
			case "LayoutButton":
				if (GameService.state != GameService.STATE.NONE) { return; }
				switchLayoutMode(true);
				break;
			case "ConfigButton":
				if (GameService.state != GameService.STATE.NONE) { return; }
				// WAIT is set before the dialog opens; the config dialog's callback is where NONE
				// is restored for most choices.
				GameService.changeState(GameService.STATE.WAIT);
				_config();
				break;
			case "ViewButton":
				if (GameService.state != GameService.STATE.NONE) { return; }
				GameService.changeState(GameService.STATE.WAIT);
				_viewMode(true);
				break;
			// No state guard here, because the state is WAIT for as long as the view panel is
			// shown.
			case "ViewModePanel":
				GameService.changeState(GameService.STATE.NONE);
				_viewMode(false);
				SingletonMonoBehaviour<ObroLin.ADService>.Instance.showInterstitial(50);

				break;
			case "ReviewButton":
				// Not gated on state; once a review is accepted the saved flag stops the offer
				// from opening again.
				if(!SaveWrapper.getBool(KeyDefine.HAS_REVIEW_KEY))
				{
					_review();
				}
				break;
			case "ADButton":
				_showAdVideo();
				break;
		}
	}

	/// <summary>
	/// Confirms with the player, then plays a rewarded video. Only when the player callback reports
	/// success does it add VIDEO_REWARD_POINT, show a confirmation dialog, save the reward time and
	/// redraw the buttons.
	/// </summary>
	private void _showAdVideo()
	{
		int attach_point = Define.VIDEO_REWARD_POINT;
		int interval_hour = Define.VIDEO_REWARD_INTERVAL_HOUR;

		DialogManager.Param p = DialogManager.createParam();
		p.message = StringManager.Instance.get("MESSAGE_VIDEO_DIALOG_MESSAGE");
		p.buttonNames = new string[]{"OK", "CANCEL"};
		p.cancel_index = 1;
		p.callback = delegate(string select_name){
			// Any answer other than OK, including cancel, ends the flow without playing the video.
			if(select_name != "OK")
			{
				return;
			}

			SingletonMonoBehaviour<ObroLin.ADService>.Instance.playMovie((bool res)=>{
				if(res)
				{
					// ポイント付与
					pointModel.increasePoint(attach_point);

					// ダイアログ
					DialogManager.Param p2 = DialogManager.createParam();
					p2.title   = StringManager.Instance.get("MESSAGE_POINT_DIALOG_TITLE", attach_point.ToString());
					// The message quotes the interval in hours; _renderButtonView converts the
					// same constant to seconds.
					p2.message = StringManager.Instance.get("MESSAGE_POINT_DIALOG_MESSAGE", interval_hour.ToString());
					dialogManager.add(p2);

					// The reward time is saved only after a successful ad; _renderButtonView reads
					// it to hide the ad button at once and until the interval has passed.
					string now = DateUtil.toBinaryStr (DateUtil.getNow());
	 				SaveWrapper.setString(KeyDefine.LAST_REWARD_VIDEO_DATE, now);
					_renderButtonView();
				}
			});
		};
		dialogManager.add(p);
	}

	/// <summary>
	/// Hides the button bar, takes a screenshot and hands it to the share sheet with a message
	/// built from the pet's name and size. can_reward is read once, before the capture, and the
	/// picture reward is granted only if that check passed and the share completes.
	/// </summary>
	private void _pictureAndTweet()
	{
		_screenShotMode(true);
		bool can_reward = rewardManager.canPictureReward();

		// シェア文言
		float size = Mathf.Floor(growModel.param.size * 100) / 100;
		string share_message = StringManager.Instance.get("SHARE_MESSAGE", new string[]{growModel.param.name, size.ToString() + StringManager.Instance.get("SIZE_UNIT")});
		int attach_point = Define.TWEET_REWARD_POINT;
		// The callback restores the button bar on both the success and the failure path.
		SingletonMonoBehaviour<ScreenShotService>.Instance.Take((string path)=>{
			// A null or empty path counts as a failed capture, and a generic error dialog is shown
			// instead of sharing.
			if(!string.IsNullOrEmpty(path))
			{
				ShareWrapper.share(share_message, Define.SHARE_URL, path, (bool has_shared)=>{
					if(has_shared)
					{
						if(can_reward)
						{
							rewardManager.updatePictureRewardDate();
							rewardManager.addPictureReward();
						}
					}
				});
			}else{
				DialogManager.Param p2 = DialogManager.createParam();
				p2.message = StringManager.Instance.get("SYSTEM_EXCEPTION");
				dialogManager.add(p2);
			}
			_screenShotMode(false);
		});
	}

	/// <summary>
	/// Variant that saves the picture reward date before the capture, grants the reward three
	/// seconds later through GameUtil.wait, and passes the captured file to _sharePicture.
	/// </summary>
	private void _picture()
	{
		_screenShotMode(true);

		bool can_reward = rewardManager.canPictureReward();

		if(can_reward)
		{
			rewardManager.updatePictureRewardDate();
			SingletonMonoBehaviour<GameUtil>.Instance.wait(3f, ()=>{
				rewardManager.addPictureReward();
			});
		}

		SingletonMonoBehaviour<ScreenShotService>.Instance.Take((string path)=>{
			if(!string.IsNullOrEmpty(path))
			{
				_sharePicture(path, can_reward);
			}else{
				DialogManager.Param p2 = DialogManager.createParam();
				p2.message = StringManager.Instance.get("SYSTEM_EXCEPTION");
				dialogManager.add(p2);
			}
			_screenShotMode(false);
		});
	}

	/// <summary>
	/// Offers a share with a point reward. A completed share adds TWEET_REWARD_POINT and posts a
	/// ticker line, while a share that does not complete shows a cancel dialog instead.
	/// </summary>
	private void _sharePicture(string picture_path, bool can_reward)
	{
		// シェア文言
		float size = Mathf.Floor(growModel.param.size * 100) / 100;
		string share_message = StringManager.Instance.get("SHARE_MESSAGE", new string[]{growModel.param.name, size.ToString() + StringManager.Instance.get("SIZE_UNIT")});
		int attach_point = Define.TWEET_REWARD_POINT;
		can_reward = true;
		// ツイート問い合わせ
		if(can_reward)
		{
			DialogManager.Param p = DialogManager.createParam();
			p.message = StringManager.Instance.get("TWEET_REWARD_DIALOG_MESSAGE", attach_point.ToString());
			p.buttonNames = new string[]{"tweet", "cancel"};
			p.cancel_index = 1;
			p.callback = delegate(string btn) {
				// ツイート
				if(btn == "tweet")
				{
					ShareWrapper.share(share_message, Define.SHARE_URL, picture_path, (bool has_shared)=>{
						// ツイートに成功したらポイント付与
						if(has_shared)
						{
							if(can_reward)
							{
								pointModel.increasePoint(attach_point);
								tickerManager.add(StringManager.Instance.get("TWEET_REWARD_POINT_GET", attach_point.ToString()));
							}
						}

						// ツイートに失敗したらキャンセルダイアログ
						if(!has_shared)
						{
							DialogManager.Param p2 = DialogManager.createParam();
							p2.message = StringManager.Instance.get("TWEET_REWARD_CANCEL_MESSAGE");
							dialogManager.add(p2);
						}
					});

				}
			};
			dialogManager.add(p);
		}
		else
		{
			ShareWrapper.share(share_message, Define.SHARE_URL, picture_path, (bool has_shared)=>{
			});
		}
	}

	/// <summary>
	/// Entering layout mode sets WAIT and the EDIT layout state, posts onLayoutMode, hides the
	/// status bar, buttons and animal, and shows the layout menu. Leaving reverses these and
	/// registers for onLayoutMode. The sort container is hidden in both directions.
	/// </summary>
	public void switchLayoutMode(bool is_layout)
	{
		if(is_layout)
		{
			GameService.changeState(GameService.STATE.WAIT);
			GameService.changeLayoutState(GameService.LAYOUT_STATE.EDIT);
			_notifyLayoutMode();

		}else{
			NotificationCenter.DefaultCenter.AddObserver(this, "onLayoutMode");
			GameService.changeState(GameService.STATE.NONE);
			GameService.changeLayoutState(GameService.LAYOUT_STATE.NONE);
		}

		statusView.gameObject.SetActive(!is_layout);
		buttonView.gameObject.SetActive(!is_layout);
		animal.SetActive(!is_layout);

		layoutUIManager.layoutMenuView.gameObject.SetActive(is_layout);
		layoutUIManager.sortContainer.gameObject.SetActive(false);
	}


	/// <summary>
	/// Builds a seven-button settings dialog, and its callback dispatches on the chosen label text,
	/// so every label must differ for the branches to be told apart.
	/// </summary>
	private void _config()
	{
		bool is_mute_bgm = settingModel.setting.is_mute_bgm;
		bool is_mute_se  = settingModel.setting.is_mute_se;

		// Each label names the state a tap switches to: when BGM is not muted the button reads BGM
		// OFF, and choosing it passes !false, which is true, to setIsMuteBgm.
		string bgm_str = "BGM ON";
		string se_str  = "SE ON";
		if(!is_mute_bgm){ bgm_str = "BGM OFF"; }
		if(!is_mute_se) { se_str  = "SE OFF"; }

		string privacy_str = "Privacy Policy";
		string quit_str = StringManager.Instance.get("UI_APP_QUIT");

		DialogManager.Param p = DialogManager.createParam();
		p.title   = StringManager.Instance.get("UI_BUTTON_CONFIG");
		p.message = null;
		// 6 is the position of DialogManager.CANCEL, the last of the seven entries.
		p.cancel_index = 6;
		p.buttonNames = new string[]{StringManager.Instance.get("UI_CONFIG_CANGENAME"), StringManager.Instance.get("UI_CONFIG_RESET"), bgm_str, se_str, privacy_str, quit_str, DialogManager.CANCEL};
		// Every branch, quit included, falls through to the interstitial call at the end;
		// unmatched labels such as cancel only restore NONE.
		p.callback = delegate(string s){
			// 名前の変更
			if(s == StringManager.Instance.get("UI_CONFIG_CANGENAME")){
				_nameChange();
			}
			// 放棄 | もったいないですが…
			else if(s == StringManager.Instance.get("UI_CONFIG_RESET")){
				_reset();
			}
			else if(s == bgm_str){
				settingModel.setIsMuteBgm(!is_mute_bgm);
				GameService.changeState(GameService.STATE.NONE);
			}
			else if(s == se_str){
				settingModel.setIsMuteSe(!is_mute_se);
				GameService.changeState(GameService.STATE.NONE);
			}
			else if(s == privacy_str){
				_privacyPolicy();
			}
			else if(s == quit_str){
				gameService.appQuit();
			}else{
				GameService.changeState(GameService.STATE.NONE);
			}

			SingletonMonoBehaviour<ObroLin.ADService>.Instance.showInterstitial(50);

		};
		dialogManager.add(p);
	}

	/// <summary>
	/// Sets WAIT again, because this dialog opens from inside the config callback; both answers
	/// return the state to NONE.
	/// </summary>
	private void _privacyPolicy()
	{
		GameService.changeState(GameService.STATE.WAIT);

		DialogManager.Param p = DialogManager.createParam();
		// The lang value is the enum name of the device language, such as English.
		string url = "https://policy.example/policy.php?lang=" + Application.systemLanguage.ToString();
		p.title   = "Do you want read Privacy Policy?";
		p.message = "Open : " + url;
		p.cancel_index = 1;
		p.buttonNames = new string[]{DialogManager.OK, DialogManager.CANCEL};
		p.callback = delegate(string s){
			switch(s)
			{
				case "OK":
				Application.OpenURL(url);
				GameService.changeState(GameService.STATE.NONE);
				break;

				case "CANCEL":
				default:
				GameService.changeState(GameService.STATE.NONE);
				break;
			}
		};
		dialogManager.add(p);
	}

	/// <summary>
	/// SetParent with false keeps the prefab's local layout rather than its world position; the
	/// field is prefilled with the current name.
	/// </summary>
	private void _nameChange()
	{
		GameObject nameInputPanel = GameObject.Instantiate(nameInputPanelPrefab);
		nameInputPanel.transform.SetParent(canvas, false);
		inputField = nameInputPanel.transform.FindChild("InputField").GetComponent<InputField>();
		inputField.text = growModel.param.name;
	}

	/// <summary>
	/// Confirms before reinitialising the grow model on OK; either answer restores NONE.
	/// </summary>
	void _reset()
	{
		DialogManager.Param p = DialogManager.createParam();
		p.title   = StringManager.Instance.get("MESSAGE_GROW_DIALOG_TITLE");
		p.message = StringManager.Instance.get("MESSAGE_GROW_DIALOG_MESSAGE", growModel.param.name);
		p.cancel_index = 1;
		p.buttonNames = new string[]{DialogManager.OK, DialogManager.CANCEL};
		p.callback = delegate(string s){
			switch(s){
				case "OK":
					growModel.init();
					GameService.changeState(GameService.STATE.NONE);
					break;
				case "CANCEL":
				default:
					GameService.changeState(GameService.STATE.NONE);
					break;
			}
		};
		dialogManager.add(p);
	}

	/// <summary>
	/// View mode hides both the status and button bars, while screenshot mode below hides only the
	/// buttons, so the status stays on screen during a capture.
	/// </summary>
	private void _viewMode(bool is_viewmode)
	{
		_switchViewMode(!is_viewmode);
		viewModePanel.gameObject.SetActive(is_viewmode);
	}

	private void _screenShotMode(bool is_screenmode)
	{
		_switchScreenShotMode(!is_screenmode);
		viewModePanel.gameObject.SetActive(is_screenmode);
	}

	private void _switchViewMode(bool is_show)
	{
		statusView.gameObject.SetActive(is_show);
		buttonView.gameObject.SetActive(is_show);
	}

	private void _switchScreenShotMode(bool is_show)
	{
		buttonView.gameObject.SetActive(is_show);
	}

	private void onGrow()
	{
		_renderStatusView();
		_renderButtonView();
	}

	/// <summary>
	/// Reports the new point total as an analytics event, then redraws the status texts.
	/// </summary>
	private void onChangePoint()
	{
		GoogleAnalyticsService.Instance.SendEvent("EVENT_CHANGE_POINT", pointModel.param.point, "label");
		_renderStatusView();
	}

	/// <summary>
	/// Blocks input, hides the object named Animal and shows a single-button notice. Whatever is
	/// chosen, the callback reinitialises the model, shows the animal again and restores NONE.
	/// </summary>
	private void onDie()
	{
		GameService.changeState(GameService.STATE.WAIT);
		GameObject animal = GameObject.Find("Animal");
		animal.SetActive(false);

		DialogManager.Param p = DialogManager.createParam();
		p.title   = StringManager.Instance.get("MESSAGE_IS_DEAD", growModel.param.name);
		p.cancel_index = 1;
		p.buttonNames = new string[]{DialogManager.OK};
		p.callback = delegate(string s){
			switch(s){
				case "OK":
				default:
					growModel.init();
					animal.SetActive(true);
					GameService.changeState(GameService.STATE.NONE);
					break;
			}
		};
		dialogManager.add(p);
	}

	/// <summary>
	/// f1 rounds to one decimal, so a size of 12.36 is shown as 12.4 followed by the size unit.
	/// </summary>
	private string _getDisplayName()
	{
		return growModel.param.name + " (" +  String.Format("{0:f1}", growModel.param.size) + StringManager.Instance.get("SIZE_UNIT") + ")";
	}

	/// <summary>
	/// Reads every value fresh from growModel and pointModel, so it is safe to call after any
	/// change notification.
	/// </summary>
	private void _renderStatusView()
	{
		nameTextUI.text      = _getDisplayName();
		daysTextUI.text      = growModel.param.days.ToString() + StringManager.Instance.get("UI_STATUS_DAYS");
		sizeTextUI.text      = growModel.param.size.ToString() + StringManager.Instance.get("SIZE_UNIT");
		// Percentages are rounded up by _toInt: 12.1 shows as 13%, and any value above 0 shows at
		// least 1%.
		fullnessTextUI.text  = _toInt(growModel.param.fullness).ToString() + "%";
		cleanessTextUI.text  = _toInt(growModel.param.cleaness).ToString() + "%";
		pointTextUI.text     = pointModel.param.point.ToString() + StringManager.Instance.get("POINT");
		// Sliders take 0 to 1, so a fullness of 75 becomes 0.75.
		fullnessSlider.value  = growModel.param.fullness / 100;
		cleannessSlider.value = growModel.param.cleaness / 100;
	}

	/// <summary>
	/// Recomputes the review and ad buttons and the picture badge from saved values and the day
	/// count; each button is hidden first and turned back on only when its condition holds.
	/// </summary>
	private void _renderButtonView()
	{
		Transform review_btn = buttonView.FindChild("ReviewButton");
		review_btn.gameObject.SetActive(false);
		// The review button appears once the day count reaches REVIEW_REWARD_DATE, for as long as
		// the review flag is unset.
		if(growModel.param.days >= Define.REVIEW_REWARD_DATE && !SaveWrapper.getBool(KeyDefine.HAS_REVIEW_KEY))
		{
			review_btn.gameObject.SetActive(true);
			review_btn.GetComponent<Badge>().setBadge(0);
		}

		// 広告はインターバル時間が超えていたら有効
		Transform ad_btn = buttonView.FindChild("ADButton");
		ad_btn.gameObject.SetActive(false);
		bool can_reward_ad_video = false;
		// Converts hours to seconds: an interval of 3 hours would give 3 * 60 * 60 = 10800.
		float interval_second = Define.VIDEO_REWARD_INTERVAL_HOUR * 60 * 60;
		string last_reward_time = SaveWrapper.getString (KeyDefine.LAST_REWARD_VIDEO_DATE);
		// No saved time means no video reward has been taken yet, so the button is available.
		if(string.IsNullOrEmpty(last_reward_time))
		{
			can_reward_ad_video = true;
		}else{

			// The saved binary string is parsed back into a date, and the elapsed time is compared
			// against the interval as seconds.
			double passedTime = DateUtil.getPassedTime (DateUtil.parseFromBinaryStr (last_reward_time));
			if(passedTime >= interval_second)
			{
				can_reward_ad_video = true;
			}
		}

		if(can_reward_ad_video){
			ad_btn.gameObject.SetActive(true);
		}

		Transform picture_btn = buttonView.FindChild("PictureButton");
		Badge picture_badge = picture_btn.GetComponent<Badge>();
		// Before day 2 the picture badge is always cleared; from then on it shows
		// SHARE_REWARD_POINT only while rewardManager still allows a picture reward.
		if(growModel.param.days >= 2)
		{
			if(rewardManager.canPictureReward() == true)
			{
				picture_badge.setBadge(Define.SHARE_REWARD_POINT);
			}else{
				picture_badge.setBadge(0);
			}
		}else{
			picture_badge.setBadge(0);
		}
	}

	/// <summary>
	/// On OK it opens REVIEW_URL and saves the review flag at once, so the next button render hides
	/// the offer; five seconds later it adds the points and confirms with a dialog.
	/// </summary>
	private void _review(int add_point = 10)
	{
		add_point = Define.REVIEW_REWARD_POINT;

		DialogManager.Param p = DialogManager.createParam();
		p.message = StringManager.Instance.get("MESSAGE_REVIEW_ASK", add_point.ToString());
		p.cancel_index = 1;
		p.buttonNames = new string[]{DialogManager.OK, DialogManager.CANCEL};
		p.callback = delegate(string s){
			switch(s){
				case "OK":
					Application.OpenURL(Define.REVIEW_URL);
					SaveWrapper.setBool(KeyDefine.HAS_REVIEW_KEY, true);

					// The delay runs as a coroutine on this component, so deactivating or
					// destroying its GameObject within the five seconds stops the reward.
					StartCoroutine(_wait(5, ()=>{
						pointModel.increasePoint(add_point);
						DialogManager.Param p2 = DialogManager.createParam();
						p2.message = StringManager.Instance.get("MESSAGE_REVIEW_FINISH", add_point.ToString());
						p2.cancel_index = 1;
						p2.buttonNames = new string[]{DialogManager.OK};
						dialogManager.add(p2);
					}));
					break;
				default:
					break;
			}
		};
		dialogManager.add(p);
	}

	/// <summary>
	/// Waits the given seconds of scaled game time, then invokes the callback once.
	/// </summary>
	private IEnumerator _wait(float time, Action callback)
	{
		yield return new WaitForSeconds(time);
		callback();
	}

	/// <summary>
	/// Rounds up, never down: 99.01 becomes 100.
	/// </summary>
	private int _toInt(float value)
	{
		return Mathf.CeilToInt(value);
	}

	/// <summary>
	/// Broadcasts onLayoutMode, with this manager as the sender, to every observer registered under
	/// that name.
	/// </summary>
	private void _notifyLayoutMode()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "onLayoutMode");
	}
}
