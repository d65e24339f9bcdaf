/*
 * Loads three JSON master tables from Resources once, in the persistent singleton's Awake, and
 * serves them through getters and linear-scan lookups. Each table is read by position, so each
 * JSON file is expected to be a top-level array of records. The LinqTest component is separate: it
 * fills its list in the constructor and logs the first element of that list filtered to values
 * above 2.
 */
using UnityEngine;
using System.Linq;
using Tack;
using System.Collections.Generic;
using SimpleJSON;

public class LinqTest : MonoBehaviour {
	List<int> list;

	public LinqTest(){
		list = new List<int> (){1,2,3};
	}

	void Start(){
		// With list {1,2,3} only 3 passes x > 2, so aaa is ["3"] and aaa[0] logs "3".
		var aaa = (from x in list where x > 2 select x.ToString()).ToArray();
		Debug.Log (aaa [0]);
	}
}

public class MasterService: SingletonMonoBehaviour<MasterService> {

	/**
	 * アイテムの種類
	 */
	public enum TYPE{
		/// <summary>
		/// Values start at 1 and count up (LIGHT 2 up to BGM 5); getItemMasterListFromType compares
		/// them with each record's integer "type".
		/// </summary>
		DECORATION = 1,
		LIGHT,
		BUBBLE,
		BACKGROUND,
		BGM,
	}

	JSONNode itemMaster;
	JSONNode shopMenuMaster;
	JSONNode supplyMaster;

	public MasterService ()
	{

	}
	public void Awake()
	{
		// A duplicate instance removes only this component and returns before any loading, so the
		// surviving instance's tables stay in place.
		if (this != SingletonMonoBehaviour<MasterService>.Instance) 
		{
			Destroy (this);
			return;
		}
		//sceneが入れ替わってもインスタンスを維持
		DontDestroyOnLoad(gameObject);
		var readTextAssetItem = Resources.Load("Jsons/item_master") as TextAsset;
		itemMaster = JSON.Parse(readTextAssetItem.text);

		var readTextAssetMenu = Resources.Load("Jsons/shop_menu_master") as TextAsset;
		shopMenuMaster = JSON.Parse(readTextAssetMenu.text);

		var readTextAssetSupply = Resources.Load("Jsons/supply_master") as TextAsset;
		supplyMaster = JSON.Parse(readTextAssetSupply.text);
	}

	public JSONNode getMenuMasterList()
	{
		return shopMenuMaster;
	}
	public JSONNode getItemMasterList()
	{
		return itemMaster;
	}
	public JSONNode getSupplyMasterList()
	{
		return supplyMaster;
	}
	/// <summary>
	/// Returns every record whose "type" equals the enum number and whose "deco_type" string
	/// matches exactly, in file order, or an empty list if none match.
	/// </summary>
	public List<JSONNode> getItemMasterListFromType(MasterService.TYPE type,string deco_type)
	{
		List<JSONNode> json_node_list = new List<JSONNode> ();
		for (int i = 0; i < itemMaster.Count; i++) {
			if (itemMaster [i] ["type"].AsInt == (int)type && itemMaster [i] ["deco_type"].Value == deco_type) {
				json_node_list.Add (itemMaster [i]);
			}
		}
		return json_node_list;
	}
	/**
	 * デコレーションリストからひとつデータをとってくる
	 */
	public JSONNode getItemMaster(int master_id)
	{
		// Stays null when no record has the id, so callers get null for an unknown master_id; the
		// first match wins.
		JSONNode decoration = null;
		for (int i = 0; i < itemMaster.Count; i++) {
			if (itemMaster [i] ["master_id"].AsInt == master_id) {
				decoration = itemMaster [i];
				break;
			}
		}
		return decoration;
	}
	/**
	 * サプライリストからひとつデータをとってくる
	 */
	public JSONNode getSupplyMaster(int number)
	{
		JSONNode decoration = null;
		for (int i = 0; i < supplyMaster.Count; i++) {
			// Matches on the record's "password" field read as an integer, not on master_id.
			if (supplyMaster [i] ["password"].AsInt == number) {
				decoration = supplyMaster [i];
				break;
			}
		}
		return decoration;
	}
}
