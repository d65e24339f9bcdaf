/*
 * Builds and drives the shop UI. Start fills the menu scroll view with a point-purchase row, one
 * row per menu master entry and an other-apps row, each wired to open its canvas through a tween
 * target. showItemList destroys the rows tagged "ItemRow" and instantiates a ShopItemRow for each
 * item master of the requested type. showIAPList does the same for store products that are
 * available to purchase. buy checks the ownership cap and the points, deducts points, stores the
 * new user item with status NONE and, for decorations, sets a tutorial flag and posts onGetGoods.
 * renderHeader writes the collection completion percentage into both header texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using Seahorse;
using SimpleJSON;

public class ShopManager : MonoBehaviour
{
	/// <summary>
	/// Each prefab must carry the component its row setup reads: ShopMenuRow and uPlayTween,
	/// ShopItemRow, or ShopIAPRow.
	/// </summary>
	public GameObject shopMenuPrefab;
	public GameObject shopItemPrefab;
	public GameObject shopIAPPrefab;

	private GameObject menuScrollViewObj;
	private GameObject itemScrollViewObj;
	private GameObject iapScrollViewObj;

	private PointModel pointModel;
	private DialogManager dialogManager;
	private Sick.PurchaseManager purchaseManager;
	private Transform IAPButton;
	private LayoutUIManager layoutUI;

	private Text menuHeaderText;
	private Text itemHeaderText;

	void Awake()
	{
		purchaseManager = (Sick.PurchaseManager) FindObjectOfType(typeof(Sick.PurchaseManager));
		menuScrollViewObj = GameObject.Find("MenuCanvas/View/ScrollView/Content");
		itemScrollViewObj = GameObject.Find("ItemCanvas/View/ScrollView/Content");
		iapScrollViewObj = GameObject.Find("IAPCanvas/View/ScrollView/Content");
		pointModel = (PointModel)Object.FindObjectOfType(typeof(PointModel));
		dialogManager = (DialogManager)Object.FindObjectOfType(typeof(DialogManager));
		// The IAP canvas back button, whose tween is played forward when the no-money dialog's OK
		// opens the point-purchase list.
		IAPButton = GameObject.Find ("IAPCanvas/View/HeadContainer/BackButton").transform;
		layoutUI = GameObject.Find("Managers/LayoutUIManager").GetComponent<LayoutUIManager>();
	}

	void Start()
	{
		_setMenu();
	}

	public bool buy(int master_id, int price)
	{
		JSONNode master =  MasterService.Instance.getItemMaster(master_id);
		UserItemModel userItemModel = (UserItemModel)Object.FindObjectOfType(typeof(UserItemModel));
		int have_count = userItemModel.getCountItemFromMaster(master_id);
		// The cap is checked before the points, so an item already at its limit never opens the
		// no-money dialog.
		if (have_count >= master["max_count"].AsInt)
		{
			Debug.Log("max have item");
			return false;
		}

		if(pointModel.canBuy(price) == false)
		{
			Debug.Log("point nothing");
			_noMoneyDialog();
			return false;
		}
		// Points are taken before the item is stored.
		pointModel.decreasePoint(price);

		MasterService.TYPE type = (MasterService.TYPE)master["type"].AsInt;

		userItemModel.addItemData(master_id, type);
		int result = userItemModel.getLastInsertId();
		// The new row is set to NONE, so it does not count among the ACTIVE copies that
		// ShopItemRow treats as placed.
		userItemModel.setItemDataStatus(result, UserItemModel.STATUS.NONE);

		if (type == MasterService.TYPE.DECORATION)
		{
			SaveWrapper.setBool(KeyDefine.TUTO_FIRST_GET_GOODS, true);
			_notifyGetGoods();
		}
		return true;
	}

	private void _noMoneyDialog()
	{
		DialogManager.Param param = DialogManager.createParam();
		// When online, the dialog offers OK, CANCEL and a hint button. When offline, it shows only
		// OK with the how-to-get message.
		if (GameUtil.Instance.isNetworkOnline() == true) {
			param.title = StringManager.Instance.get ("POINT_SHORTAGE_TITLE");
			param.message = StringManager.Instance.get ("POINT_SHORTAGE_MESSAGE");
			// Index 1 refers to CANCEL in buttonNames.
			param.cancel_index = 1;

			string hintbutton_str = StringManager.Instance.get ("POINT_SHORTAGE_HINT_BUTTON");
			param.buttonNames = new string[]{ DialogManager.OK,DialogManager.CANCEL, hintbutton_str};

			// The callback receives the pressed button's name. The hint label is a runtime string
			// and cannot be a case label, so it is compared in default.
			param.callback = (string s) => {
				switch (s) {
				case DialogManager.OK:
					showIAPList ();
					IAPButton.GetComponent<uTools.uPlayTween> ().tweenTarget.Play (uTools.PlayDirection.Forward);
					break;
				default:
					if (s == hintbutton_str) {
						_hintDialog ();
					}
					break;		
				}
			};
			dialogManager.add (param);
		} else {
			param.title = StringManager.Instance.get ("POINT_SHORTAGE_TITLE");
			param.message = StringManager.Instance.get ("POINT_HOWTOGET_MESSAGE");
			param.buttonNames = new string[]{ DialogManager.OK};
			dialogManager.add (param);
		}
	}

	private void _hintDialog()
	{
		DialogManager.Param param = DialogManager.createParam();
		param.title = StringManager.Instance.get("POINT_HOWTOGET_TITLE");
		param.message = StringManager.Instance.get("POINT_HOWTOGET_MESSAGE");
		dialogManager.add(param);
	}

	private string _getCompleteItemPercentage()
	{
		JSONNode itemMasterList =  MasterService.Instance.getItemMasterList();
		UserItemModel userItemModel = GameObject.Find("UserItemModel").GetComponent<UserItemModel>();

		// For example, with 10 masters and 4 owned the text reads 40% (4/10).
		int need = 0;
		int have = 0;

		for (int i = 0, lenI = itemMasterList.Count; i < lenI; i++)
		{
			int master_id = itemMasterList[i]["master_id"].AsInt;
			if (userItemModel.getCountItemFromMaster(master_id) > 0)
			{
				have ++;
			}
		
			// need counts every master entry, and have counts only those with at least one owned
			// copy.
			need ++;
		}

		// An empty master list gives 0f/0f, which is NaN and prints as NaN.
		float per = (float)have / (float)need * 100f;
		// Rounds to one decimal place. For example, 1/3 gives 33.333, then 333.33, which rounds to
		// 333 and becomes 33.3.
		per = Mathf.Round(per * 10f) / 10f;

		return per.ToString() + "% ("+ have.ToString() +"/"+ need.ToString() +")";
	}

	public void renderHeader()
	{
		string header = StringManager.Instance.get("UI_ITEM_TEXT_HEY01") + "\n";
		header += StringManager.Instance.get("WORD_COMPLETE_PER") + " : " + _getCompleteItemPercentage();

		// Both the menu header and the item header get the same text.
		layoutUI.menuHeaderText.text = header;
		layoutUI.itemHeaderText.text = header;
	}

	private void _setMenu()
	{
		renderHeader();

		JSONNode menuMasterList =  MasterService.Instance.getMenuMasterList();
		// SetParent appends each row as the last sibling, so the order is point purchase, then
		// menu entries, then other apps.
		_createIAPRow();
		for (int i = 0; i < menuMasterList.Count; i++)
		{
			_createMenuRow(menuMasterList[i]);
		}
		_createOtherAppRow();
	}

	private void _createIAPRow()
	{
		GameObject shopMenuRow = Object.Instantiate(shopMenuPrefab) as GameObject;
		shopMenuRow.transform.SetParent(menuScrollViewObj.transform, false);
		// ShopMenuRow.onClickButton switches on this object name. initRowData is never called for
		// this row.
		shopMenuRow.name = "IAPRow";

		var text = shopMenuRow.transform.FindChild("NameText").transform.GetComponent<Text>();
		text.text = StringManager.Instance.get("MENU_BUY_POINT");

		uTools.uPlayTween tweener = shopMenuRow.transform.GetComponent<uTools.uPlayTween>();
		GameObject panel = GameObject.Find("IAPCanvas/View");
		tweener.tweenTarget = panel.transform.GetComponent<uTools.uTweener>();
	}


	private void _createOtherAppRow()
	{
		GameObject shopMenuRow = Object.Instantiate(shopMenuPrefab) as GameObject;
		shopMenuRow.transform.SetParent(menuScrollViewObj.transform, false);
		shopMenuRow.name = "OtherAppRow";

		var text = shopMenuRow.transform.FindChild("NameText").transform.GetComponent<Text>();
		text.text = StringManager.Instance.get("MENU_OTHER_APP");

		Texture2D texture = Resources.Load("ShopIcon/Other") as Texture2D;
		var image = shopMenuRow.transform.FindChild("Image").transform.GetComponent<Image>();
		image.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height) , Vector2.zero);

		uTools.uPlayTween tweener = shopMenuRow.transform.GetComponent<uTools.uPlayTween>();
		GameObject panel = GameObject.Find("OtherAppCanvas/View");
		tweener.tweenTarget = panel.transform.GetComponent<uTools.uTweener>();
	}

	private void _createMenuRow(JSONNode rowData)
	{
		GameObject shopMenuRow = Object.Instantiate(shopMenuPrefab) as GameObject;
		shopMenuRow.transform.SetParent(menuScrollViewObj.transform, false);
		// This name selects the item-list branch in ShopMenuRow.onClickButton.
		shopMenuRow.name = "MenuRow";
		shopMenuRow.transform.GetComponent<ShopMenuRow>().initRowData(rowData);

		bool is_item_menu = true;
		if (is_item_menu)
		{
			uTools.uPlayTween tweener = shopMenuRow.transform.GetComponent<uTools.uPlayTween>();
			GameObject panel = GameObject.Find("ItemCanvas/View");
			tweener.tweenTarget = panel.transform.GetComponent<uTools.uTweener>();
		}
	}

	public void showItemList(MasterService.TYPE type, string deco_type)
	{
		this._setItems(type, deco_type);
	}

	private void _setItems(MasterService.TYPE type, string deco_type)
	{
		this._deleteItemList();
		List<JSONNode> itemMasterList =  MasterService.Instance.getItemMasterListFromType(type, deco_type);
		for (int i = 0; i < itemMasterList.Count; i++)
		{
			_createItemRow(itemMasterList[i]);
		}
	}

	private void _createItemRow(JSONNode rowData)
	{
		GameObject shopItemRow = Object.Instantiate(shopItemPrefab) as GameObject;
		shopItemRow.transform.SetParent(itemScrollViewObj.transform, false);
		shopItemRow.name = "ItemRow";

		shopItemRow.transform.GetComponent<ShopItemRow>().init(rowData);
	}

	private void _deleteItemList()
	{
		// Only active objects carrying the "ItemRow" tag are found. Destroy is deferred to the end
		// of the frame, so old rows still exist while the new ones are added.
		GameObject[] itemRows = GameObject.FindGameObjectsWithTag("ItemRow");
		foreach (GameObject itemRow in itemRows)
		{
			Object.Destroy(itemRow);
		}
	}

	private void _deleteIAPList()
	{
		GameObject[] itemRows = GameObject.FindGameObjectsWithTag("IAPRow");
		foreach (GameObject itemRow in itemRows)
		{
			Object.Destroy(itemRow);
		}
	}

	public void showIAPList()
	{
		this._deleteIAPList();
		this._setIAPs();
	}

	private void _setIAPs()
	{
		List<Product> list = new List<Product>();
		list = this.purchaseManager.getList();
		// Numbering counts only available products, so skipped ones leave no gaps. For example, if
		// the first product is unavailable and the second is available, the second gets 1.
		int num = 1;
		foreach (Product p in list) {
			if (p.availableToPurchase) {
				this._createIAPRow (p, num++);
			}
		}
	}

	private void _createIAPRow(Product rowData, int i)
	{
		GameObject shopShopIAPRow = Object.Instantiate(shopIAPPrefab) as GameObject;
		shopShopIAPRow.transform.SetParent(iapScrollViewObj.transform, false);
		shopShopIAPRow.name = "IAPRow";

		shopShopIAPRow.transform.GetComponent<ShopIAPRow>().init(rowData, i);
	}


	private void _notifyGetGoods()
	{
		// Posted only after a decoration purchase, right after the tutorial flag is saved.
		NotificationCenter.DefaultCenter.PostNotification(this, "onGetGoods");
	}
}
