/*
 * Shows and operates one item row in the shop list. Awake resolves the scene models and the row's
 * child UI elements and registers for onAddItem and onChangeItem. init stores the item master JSON
 * and renders it. _render reads the owned count and the ACTIVE count for the master id to set
 * can_buy and can_layout, loads the icon through a shared cache, and fills the texts and button
 * opacity. Clicks go through onClickButton. A successful buy refreshes the shop header and, when
 * placement was allowed, passes the item to the layout manager and toggles both back-button
 * tweens. Notifications re-render only the row with a matching master_id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Seahorse;
using SimpleJSON;

public class ShopItemRow : MonoBehaviour
{
	private GameObject buyButtonObj;
	private GameObject nameTextObj;
	private GameObject imageObj;
	private GameObject starObj;
	private GameObject haveTextObj;
	private GameObject layoutButtonObj;
	private GameObject noticeTextObj;

	private Image imageSprite;
	private Image starSprite;
	private Text nameText;
	private Text haveText;
	private Text buyButtonText;
	private Text layoutButtonText;
	private Text noticeText;

	/// <summary>
	/// Kept so the notification handlers can re-render. init must set it before _render runs.
	/// </summary>
	private JSONNode rowData;

	private int master_id;
	private int price;
	/// <summary>
	/// Both flags are recomputed on every _render and read by the click handlers, so they reflect
	/// the last render.
	/// </summary>
	private bool can_buy;
	private bool can_layout;

	private PointModel pointModel;
	private ShopManager shopManager;
	private LayoutManager layoutManager;
	private UserItemModel userItemModel;

	void Awake()
	{
		pointModel = (PointModel)Object.FindObjectOfType(typeof(PointModel));
		shopManager = (ShopManager)Object.FindObjectOfType(typeof(ShopManager));
		layoutManager = (LayoutManager)Object.FindObjectOfType(typeof(LayoutManager));
		userItemModel = (UserItemModel)Object.FindObjectOfType(typeof(UserItemModel));

		imageObj = transform.FindChild("Image").gameObject;
		starObj = transform.FindChild("StarImage").gameObject;
		nameTextObj = transform.FindChild("NameText").gameObject;
		haveTextObj = transform.FindChild("HaveText").gameObject;
		buyButtonObj = transform.FindChild("BuyButton").gameObject;
		layoutButtonObj = transform.FindChild("LayoutButton").gameObject;
		noticeTextObj = transform.FindChild("NoticeText").gameObject;

		imageSprite = imageObj.transform.GetComponent<Image>();
		starSprite = starObj.transform.GetComponent<Image>();
		nameText = nameTextObj.transform.GetComponent<Text>();
		haveText = haveTextObj.transform.GetComponent<Text>();
		buyButtonText = buyButtonObj.transform.FindChild("Text").gameObject.transform.GetComponent<Text>();
		layoutButtonText = layoutButtonObj.transform.FindChild("Text").gameObject.transform.GetComponent<Text>();
		noticeText = noticeTextObj.transform.GetComponent<Text>();

		NotificationCenter.DefaultCenter.AddObserver(this,"onAddItem");
		NotificationCenter.DefaultCenter.AddObserver(this,"onChangeItem");
	}

	public void init(JSONNode rowData)
	{
		this.rowData = rowData;
		this.master_id = rowData["master_id"].AsInt;
		this.price = rowData["price"].AsInt;

		_render();
	}

	/// <summary>
	/// Static, so it is shared by every row and every time the list is rebuilt. It is keyed by
	/// resource path, and a path that failed to load is cached as null as well.
	/// </summary>
	static Dictionary<string, Texture2D> shopIcons = new Dictionary<string, Texture2D>();

	public void onClickButton(GameObject button)
	{
		switch (button.name)
		{
		case "BuyButton":
			_buy();
			break;
		case "LayoutButton":
			// A layout click is ignored unless the last render allowed placement or removal.
			if (can_layout == true)
			{
				AudioControlService.Instance.playSe("button", 1.0f);
				layoutManager.setState (LayoutManager.State.NONE);
				_layout();
			}
			break;
		}
	}

	private string _formatPriceButtonText(string price)
	{
		return StringManager.Instance.get("UI_ITEM_TEXT_CHANGE", price);
	}

	private void _buy()
	{
		// ShopManager.buy returns false when the ownership cap is reached or points are short.
		// Otherwise it deducts points and adds the item.
		bool test = shopManager.buy(master_id, price);
		if (test == true)
		{
			Debug.Log("buy success!!!");
			AudioControlService.Instance.playSe("one23", 1.0f);
			JSONNode master = MasterService.Instance.getItemMaster(master_id);
			string prefab_name = master["prefab_name"].Value;
			Tack.GoogleAnalyticsService.Instance.SendEvent("EVENT_ITEM_BUY", 1, prefab_name);
			Sick.BackupClass.saveLayout (master_id.ToString ());
			// can_layout still holds the value from the render before this purchase and is not
			// recomputed here.
			if (can_layout == true)
			{
				layoutManager.setState(LayoutManager.State.NONE);
				_layout();
			}
			// Refreshes the completion percentage shown in the headers.
			shopManager.renderHeader();
		}
		else
		{
			Debug.Log("cant buy");
			AudioControlService.Instance.playSe("button34", 1.0f);
		}
	}

	private void _layout()
	{
		layoutManager.layoutFromShop(master_id);
		// Both named back buttons must exist with a uPlayTween component. Their tween targets are
		// toggled together.
		GameObject btn1 = GameObject.Find ("MenuCanvas/View/HeadContainer/BackButton");
		btn1.GetComponent<uTools.uPlayTween>().tweenTarget.Toggle();
		GameObject btn2 = GameObject.Find ("ItemCanvas/View/HeadContainer/BackButton");
		btn2.GetComponent<uTools.uPlayTween>().tweenTarget.Toggle();
	}

	private void onAddItem(NotificationCenter.Notification n)
	{
		// The payload value must be a boxed int. Any other boxed type makes this cast throw
		// InvalidCastException.
		int id = (int)n.data["master_id"];
		if(master_id != id) {
			return;
		}
		_render();
	}

	private void onChangeItem(NotificationCenter.Notification n)
	{
		int id = (int)n.data["master_id"];
		if(master_id != id) {
			return;
		}
		_render();
	}

	private void _render()
	{
		//User Data
		int have_count = userItemModel.getCountItemFromMaster(master_id);
		List<DataRow> layoutItempList = userItemModel.getItemListFromMaster(master_id, UserItemModel.STATUS.ACTIVE);
		int now_layout_count = layoutItempList.Count;
		// can buy or can layout
		can_buy = false;
		// Buying is allowed while the owned count is below max_count. For example, max_count 3
		// with 3 owned gives false.
		if(have_count < rowData["max_count"].AsInt) can_buy = true;

		can_layout = false;
		if(have_count < rowData["max_count"].AsInt) can_buy = true;

		// Placement is allowed while some owned copies are not ACTIVE. For example, 3 owned with 1
		// active gives true.
		if(now_layout_count < have_count) can_layout = true;

		string path_name = string.Empty;
		MasterService.TYPE type = (MasterService.TYPE)rowData["type"].AsInt;
		if (type == MasterService.TYPE.DECORATION)
		{
			path_name = "Prefabs/DecorationSprites/" + rowData["prefab_name"].Value;
		}
		else
		{
			path_name = "ShopIcon/" + rowData["image"].Value;
		}
		
		Texture2D texture = null;
		// Each path is loaded from Resources at most once per process, and later rows reuse the
		// cached texture.
		if (shopIcons.ContainsKey(path_name))
		{
			texture = shopIcons[path_name];
		}
		else 
		{
			texture = Resources.Load(path_name) as Texture2D;
			shopIcons.Add(path_name, texture);
		}

		if (texture == null) Debug.Log(path_name);


		// The sprite covers the whole texture, with a bottom-left pivot.
		imageSprite.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height) , Vector2.zero);
		// The star is opaque when owned and transparent otherwise.
		if (have_count > 0) {
			Texture2D starTexture = Resources.Load("Sprite/star") as Texture2D;
			starSprite.sprite = Sprite.Create(starTexture, new Rect(0f, 0f, starTexture.width, starTexture.height) , Vector2.zero);
			starSprite.color = new Color(1f,1f,1f,1f);

		} else {
			starSprite.color = new Color(1f,1f,1f,0f);
		}

		// Only the presence of the key matters, not its value. The scale is set, not multiplied, so
		// a re-render keeps the icon at 0.6.
		if (rowData["is_small_icon"] != null)
		{
			imageObj.transform.localScale = new Vector3(0.6f, 0.6f, imageObj.transform.localScale.z);
		}

		// Uses the Japanese name when the language is Japanese, otherwise prefab_name.
		nameText.text = GameService.Instance.isLangJa ? rowData["name"].Value : rowData["prefab_name"].Value;
		haveText.text = StringManager.Instance.get("UI_ITEM_TEXT_HAVECOUNT") + ": " + have_count.ToString();
		// The price node is passed through JSONNode's implicit string conversion.
		buyButtonText.text = _formatPriceButtonText(rowData["price"]);
		layoutButtonText.text = StringManager.Instance.get("UI_ITEM_TEXT_LAYOUT") + ": " + now_layout_count.ToString() + "/" + have_count.ToString();
		if (type == MasterService.TYPE.DECORATION)
		{
			layoutButtonText.text = StringManager.Instance.get("UI_ITEM_TEXT_LAYOUT") + ": " + now_layout_count.ToString() + "/" + have_count.ToString();
		}
		else
		{
			layoutButtonText.text = StringManager.Instance.get("UI_ITEM_TEXT_LAYOUT") + ": " + now_layout_count.ToString() + "/" + have_count.ToString();
			// For non-decoration items, any active copy turns the button into a remove action and
			// enables it. For example, 2 owned with 2 active shows REMOVE: 2/2 with can_layout
			// true.
			if (now_layout_count > 0)
			{
				can_layout = true;
				layoutButtonText.text =  StringManager.Instance.get("UI_ITEM_TEXT_REMOVE") + ": " + now_layout_count.ToString() + "/" + have_count.ToString();
			}
		}

		Image buyButtonImage = buyButtonObj.GetComponent<Image>();
		Image layoutButtonImage = layoutButtonObj.GetComponent<Image>();
		// Each button is dimmed to 0.3 alpha and made opaque only when its flag is set.
		layoutButtonImage.color = new Color(1f, 1f, 1f, 0.3f);
		if (can_layout == true)
		{
			layoutButtonImage.color = new Color(1f, 1f, 1f, 1f);
		}
		buyButtonImage.color = new Color(1f, 1f, 1f, 0.3f);
		if (can_buy == true)
		{
			buyButtonImage.color = new Color(1f, 1f, 1f, 1f);
		}

		string noticeText = rowData["notice_message"].Value;
		_setNotice(noticeText);
	}

	private void _setNotice(string message)
	{
		this.noticeText.text = message;
	}
}
