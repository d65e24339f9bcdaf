/*
 * Queues dialog requests and shows them one at a time: add pushes a Param, and Update pops one
 * whenever no dialog object exists, instantiates the DialogView prefab, lets DialogUI fill it,
 * then parents it under the DialogCanvas object. Because a Stack is used, the most recently added
 * request is shown first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
	public class Param
	{
		public string id;
		public string title;
		public string message;
		public string[] buttonNames;
		public int cancel_index;
		public Action<string> callback;
		public Sprite sprite;
	}

	public const string OK = "OK";
	public const string CANCEL = "CANCEL";
	public static int CANCEL_INDEX = 1;

	private GameObject prefab;
	private GameObject ui;

	private Stack<Param> task = new Stack<Param>();

	void Awake()
	{
		prefab = Resources.Load<GameObject>("Prefabs/UIs/DialogView");
	}

	void Start()
	{
	}

	void Update()
	{
		// A destroyed dialog compares equal to null in Unity, so this runs again once DialogUI
		// destroys its object.
		if (ui == null) {
			Param param = _getCurrentTask();
			if (param != null) {
				_doTask(param);
			}
		}
	}

	/// <summary>
	/// Defaults to a single OK button; cancel_index -1 matches no button, so none is tinted.
	/// </summary>
	public static Param createParam()
	{
		return new Param ()
		{
			cancel_index = -1,
			buttonNames = new string[] { OK }
		};
	}

	public void add(Param param)
	{
		task.Push (param);
	}

	private Param _getCurrentTask()
	{
		if (task.Count == 0) {
			return null;
		}
		return task.Pop ();
	}

	private void _doTask(Param param)
	{
		ui = (GameObject)Instantiate (prefab);
		var transform = ui.transform;
		transform.GetComponent<DialogUI> ().render (param);
		var canvasTransform = GameObject.Find ("DialogCanvas").transform;
		Debug.Log (canvasTransform);
		transform.SetParent (canvasTransform, false);
	}
}
