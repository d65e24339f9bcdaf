/*
 * One entry in the shop menu. initRowData shows the menu master's icon, localized name and notice,
 * and remembers its type and deco_type. onClickButton uses the clicked object's name to open
 * either the point-purchase list or the item list filtered by those remembered values.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class ShopMenuRow : MonoBehaviour
{
	private GameObject imageObj;
	private GameObject nameTextObj;
	private GameObject noticeTextObj;

	private Image imageSprite;
	private Text nameText;
	private Text noticeText;

	int[] new_master_ids = new int[]{ 5, 40 };
	ShopManager shopManager;

	MasterService.TYPE type;
	string deco_type;

	void Awake()
	{
		shopManager = (ShopManager)FindObjectOfType(typeof(ShopManager));

		imageObj = transform.FindChild("Image").gameObject;
		nameTextObj = transform.FindChild("NameText").gameObject;
		noticeTextObj = transform.FindChild("NoticeText").gameObject;

		imageSprite = imageObj.transform.GetComponent<Image>();
		nameText = nameTextObj.transform.GetComponent<Text>();
		noticeText = noticeTextObj.transform.GetComponent<Text>();
	}

	public void initRowData(JSONNode rowData)
	{
		string path_name = string.Empty;
		// Type code 1 loads the icon from the decoration sprites folder, and any other code loads
		// it from ShopIcon. Both use the image key.
		if (rowData["type"].AsInt == 1)
		{
			path_name = "Prefabs/DecorationSprites/" + rowData["image"].Value;
		}
		else
		{
			path_name = "ShopIcon/" + rowData["image"].Value;
		}
		Texture2D texture = Resources.Load(path_name) as Texture2D;
		imageSprite.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height) , Vector2.zero);
		// The English name comes from english_name, while item rows use prefab_name.
		nameText.text = GameService.Instance.isLangJa ? rowData["name"] : rowData["english_name"];

		type = (MasterService.TYPE)rowData["type"].AsInt;
		deco_type = rowData["deco_type"];

		string noticeText = rowData["notice_message"].Value;
		_setNotice(noticeText);
	}

	private void _setNotice(string message)
	{
		this.noticeText.text = message;
	}

	public void onClickButton(GameObject button)
	{
		// The name is the one ShopManager gave this row, "IAPRow" or "MenuRow". Any other name
		// does nothing.
		switch (button.name)
		{
		case "IAPRow":
			AudioControlService.Instance.playSe("DROP_Designed_mono", 1.0f);
			shopManager.showIAPList();
			Tack.GoogleAnalyticsService.Instance.SendEvent("EVENT_IAP_OPEN", 1, "label");
			break;
		case "MenuRow":
			AudioControlService.Instance.playSe("DROP_Designed_mono", 1.0f);
			shopManager.showItemList(type, deco_type);
			// The header is refreshed after the item list is rebuilt.
			shopManager.renderHeader();
			break;
		}
	}
}
