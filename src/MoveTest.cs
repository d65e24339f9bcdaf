/*
 * On start, moves this object so that its "Mouse" child sits exactly on the scene object named
 * "Target".
 */
using UnityEngine;

public class MoveTest : MonoBehaviour {

	private GameObject mouse;
	private GameObject target;
	// Use this for initialization
	void Start () {
		mouse = transform.FindChild ("Mouse").gameObject;
		target = GameObject.Find ("Target");
		_move ();
	}
	
	void _move ()
	{
		Vector3 mouseOff = mouse.transform.position - transform.position;
		transform.position = target.transform.position - mouseOff;
	}
}
