/*
 * Opens an external store link chosen by the pressed button's GameObject name.
 */
using UnityEngine;

public class OtherAppRow : MonoBehaviour {

	public void onClickButton(GameObject button)
	{
		var url = string.Empty;

		switch (button.name) {
		case "seahorse":
			url = "http://links.example/app1";
			break;
		case "hakofugu":
			url = "http://links.example/app2";
			break;
		case "manta":
			url = "http://links.example/app3";
			break;
		case "dolphin":
			url = "http://links.example/app4";
			break;
		case "umigame":
			url = "http://links.example/app5";
			break;
		case "sunfish":
			url = "http://links.example/app6";
			break;
		case "dugong":
			url = "http://links.example/app7";
			break;
		default:
			break;
		}
		// An unrecognised name leaves url empty, so nothing opens; renaming a button in the scene
		// therefore makes it do nothing.
		if (url != string.Empty) {
			Application.OpenURL(url);
		}
	}
}
