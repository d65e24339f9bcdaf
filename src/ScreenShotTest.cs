/*
 * Each left click starts its own loop that saves a screenshot every 0.1 seconds for as long as
 * that coroutine keeps running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenShotTest : MonoBehaviour {

	int id;

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			StartCoroutine (_takeStart ());
		}
	}

	IEnumerator _takeStart(){
		id++;
		var touch_id = id;
		var count = 0;
		while(true){
			count++;
			// Names join the click number and the shot number: the third shot after the second
			// click is "screenShot2_3.png".
			var name = touch_id + "_" + count;

			Application.CaptureScreenshot ("screenShot"+name+".png");
			yield return new WaitForSeconds (0.1f);
		}
	}
}
