/*
 * Serializable record of an owned item's ids, position, status, type and sorting order.
 */
using UnityEngine;

[System.Serializable]
public class UserItem{
	public int id;
	public int master_id;
	public float position_x;
	public float position_y;
	public int status;
	public int type;
	public int sorting_order;
}
