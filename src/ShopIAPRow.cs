/*
 * Shows one purchasable product in a shop row: icon, name, description and a buy button with the
 * localized price. init fills the row, then _renderBuyButton decides the button label and whether
 * it can be clicked. A purchase notification re-renders the button, and a one-second lock stops
 * repeated taps from starting several purchases.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

using Sick;
using Tack;

public class ShopIAPRow : MonoBehaviour{

	GameObject buyButtonObj;
	GameObject nameTextObj;
	GameObject descriptionTextObj;
	GameObject imageObj;

	Image imageSprite;
	Text nameText;
	Text descriptionText;
	Text buyButtonText;

	string product_id;
	string price_display;
	Button buyButton;

	int price;
	UserItemModel userItemModel;
	PurchaseManager purchaseManager;
	/// <summary>
	/// Indexed by the 1-based row number passed to init, so rows 1 to 5 map to Point01 to Point05.
	/// </summary>
	List<string> shopIconList = new List<string> () 
	{
		"Point01",
		"Point02",
		"Point03",
		"Point04",
		"Point05"
	};


	bool is_purchasable = true;

	void Awake (){
		purchaseManager = GameObject.FindObjectOfType<PurchaseManager>();
		List<Product> products = new List<Product>();

		// Child objects are found by name, so the row prefab must contain Image, NameText,
		// BuyButton with a Text child, and DescriptionText.
		imageObj = this.transform.FindChild("Image").gameObject;
		nameTextObj = this.transform.FindChild("NameText").gameObject;
		buyButton = this.transform.FindChild("BuyButton").transform.GetComponent<Button>();
		buyButtonObj = this.transform.FindChild ("BuyButton").gameObject;
		descriptionTextObj = this.transform.FindChild ("DescriptionText").gameObject;

		imageSprite = imageObj.transform.GetComponent<Image> ();
		nameText = nameTextObj.transform.GetComponent<Text>();
		descriptionText = descriptionTextObj.transform.GetComponent<Text>();

		buyButtonText = buyButtonObj.transform.FindChild ("Text").gameObject.transform.GetComponent<Text>();

		// Registers onPurchaseProduct to run whenever that notification is posted.
		NotificationCenter.DefaultCenter.AddObserver (this, "onPurchaseProduct");
	}

	public void init(Product p, int i){

		// i is 1-based; an i of 0 or above 5 falls outside the list.
		Texture2D texture = Resources.Load ("ShopIcon/" + shopIconList [i - 1]) as Texture2D;
		imageSprite.sprite = Sprite.Create (texture, new Rect (0,0, texture.width, texture.height), Vector2.zero);
		nameText.text = p.metadata.localizedTitle;
		// iOS prefers the store title and falls back to the STARTER_PACK_NAME string when it is
		// empty; Android shows the store description instead; other platforms keep the title.
		if (GameUtil.isIOS ()) 
		{
			nameText.text = StringManager.Instance.get ("STARTER_PACK_NAME");
			if (!string.IsNullOrEmpty (p.metadata.localizedTitle)) 
			{
				nameText.text = p.metadata.localizedTitle;
			}
		} 
		else if (GameUtil.isAndroid ()) 
		{
			nameText.text = p.metadata.localizedDescription;
		}

		// Only the first row gets the starter pack description.
		if (i == 1) {
			descriptionText.text = StringManager.Instance.get ("STARTER_PACK_DESCRIPTION");
		} else {
			descriptionText.text = string.Empty;
		}


		product_id = p.definition.id;
		// A price of 120 with code "JPY" shows "120円"; other codes are appended unchanged, for
		// example "0.99USD".
		price_display = p.metadata.localizedPrice.ToString() + _convertIsoCurrencyCode(p.metadata.isoCurrencyCode.ToString ());
		_renderBuyButton (p);
	}

	void _renderBuyButton(Product p){

		string button_text = price_display;
		bool show_button = true;

		// Products the store marks unavailable show " - " and a disabled button.
		if (!p.availableToPurchase) {
			button_text = " - ";
			show_button = false;
		}

		// A row whose product id is "StarterPack" and whose "is_startar_unlocked" flag is saved as
		// true gets a disabled button.
		var startar_pack_key = "StarterPack";

		// 初回セットを購入可能かどうかを制御
		if(product_id == startar_pack_key && SaveWrapper.getBool("is_startar_unlocked") && SaveWrapper.getBool("is_startar_unlocked")){
			//購入済みと表示する
			button_text = StringManager.Instance.get("UI_IAP_PURCHACED");
			show_button = false;
		}

		buyButtonText.text = button_text;

		if (show_button) {
			buyButton.interactable = true;
			buyButton.onClick.AddListener (() => _iapPurchase(p));
		} else {
			buyButton.interactable = false;
		}
	}

	void onPurchaseProduct(NotificationCenter.Notification n){
		// The product comes from the notification's "Product" entry and is checked against this
		// row's product_id in _renderBuyButton.
		Product p = (Product)n.data["Product"];
		_renderBuyButton (p);
	}

	void _iapPurchase(Product p){
		// The flag is cleared right after the purchase starts and restored by the wait callback,
		// so taps within one second of a purchase are ignored.
		if (is_purchasable) {
			purchaseManager.purchase (p);
			is_purchasable = false;
			//連打対策
			GameUtil.Instance.wait (1.0f, () => {
				is_purchasable = true;
			});
		}
	}
	string _formatPriceButtonText(decimal price) {
		return price.ToString();
	}
	string _convertIsoCurrencyCode(string raw_str){
		var base_str = "JPY";
		var replace_str = "円";
		return raw_str.Replace (base_str, replace_str);
	}

}
