using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The items the user owns, saved as UserItem records under KeyDefine.USER_ITEM_DB and handed out
/// as DataRows.
/// </summary>
public class UserItemModel : MonoBehaviour
{
	// NONE: owned but not placed. ACTIVE: placed in the tank.
	public enum STATUS
	{
		NONE,
		ACTIVE,
	}

	private List<UserItem> _items;

	private List<UserItem> items {
		get {
			if (_items == null) _items = SaveWrapper.getList<UserItem>(KeyDefine.USER_ITEM_DB);
			return _items;
		}
	}

	public List<DataRow> getItemListAll()
	{
		return items.Select(i => _toRow(i)).ToList();
	}

	public List<DataRow> getItemListActive()
	{
		return items.Where(i => i.status == (int)STATUS.ACTIVE).Select(i => _toRow(i)).ToList();
	}

	public List<DataRow> getItemListFromMaster(int master_id, STATUS status)
	{
		return items.Where(i => i.master_id == master_id && i.status == (int)status).Select(i => _toRow(i)).ToList();
	}

	/// <summary>
	/// How many the user owns, placed or not.
	/// </summary>
	public int getCountItemFromMaster(int master_id)
	{
		return items.Count(i => i.master_id == master_id);
	}

	/// <summary>
	/// Adds one owned, unplaced item; ids start at 1 and increase.
	/// </summary>
	public void addItemData(int master_id, MasterService.TYPE type)
	{
		var item = new UserItem();
		item.id = getLastInsertId() + 1;
		item.master_id = master_id;
		item.type = (int)type;
		item.status = (int)STATUS.NONE;
		items.Add(item);
		_save();
		_notify("onAddItem", master_id);
	}

	/// <summary>
	/// The highest id so far, or 0 when there is none.
	/// </summary>
	public int getLastInsertId()
	{
		return items.Count == 0 ? 0 : items.Max(i => i.id);
	}

	public void setItemDataStatus(int id, STATUS status)
	{
		_change(id, i => i.status = (int)status);
	}

	public void setItemDataPosition(int id, float x, float y)
	{
		_change(id, i => {
			i.position_x = x;
			i.position_y = y;
		});
	}

	public void setItemDataSortingOrder(int id, int order)
	{
		_change(id, i => i.sorting_order = order);
	}

	/// <summary>
	/// One above the frontmost active decoration, or 1 when none is placed.
	/// </summary>
	public int getMaxSotingOrder()
	{
		var orders = items.Where(i => i.status == (int)STATUS.ACTIVE && i.type == (int)MasterService.TYPE.DECORATION)
			.Select(i => i.sorting_order).ToList();
		return orders.Count == 0 ? 1 : orders.Max() + 1;
	}

	private void _change(int id, System.Action<UserItem> change)
	{
		var item = items.FirstOrDefault(i => i.id == id);
		if (item == null) {
			Debug.Log("user item not found: " + id);
			return;
		}
		change(item);
		_save();
		_notify("onChangeItem", item.master_id);
	}

	private void _save()
	{
		SaveWrapper.setList(KeyDefine.USER_ITEM_DB, items);
		PlayerPrefs.Save();
	}

	private void _notify(string name, int master_id)
	{
		var data = new Hashtable();
		data["master_id"] = master_id;
		NotificationCenter.DefaultCenter.PostNotification(this, name, data);
	}

	private DataRow _toRow(UserItem i)
	{
		var row = new DataRow();
		row["id"] = i.id;
		row["master_id"] = i.master_id;
		row["position_x"] = i.position_x;
		row["position_y"] = i.position_y;
		row["status"] = i.status;
		row["type"] = (MasterService.TYPE)i.type;
		row["sorting_order"] = i.sorting_order;
		return row;
	}
}
