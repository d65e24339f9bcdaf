/*
 * Edits a name in a single-line field: line breaks typed into it are stripped and the field is
 * cycled off and on to drop focus. The ok button stores the name in GrowModel, posts
 * "onNameChanged" for non-empty names, resets the game state and destroys the panel; cancel only
 * resets the state and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class NameInputPanel : MonoBehaviour {

	GrowModel growModel;
	public UnityEngine.UI.InputField inputField;

	// Use this for initialization
	void Start () {
		// Looked up by GameObject name, so a scene object named "GrowModel" must exist before ok
		// is pressed.
		growModel = GameObject.Find ("GrowModel").GetComponent<GrowModel>();
	}


	public void OnTextChange(){
		if (inputField.text.Contains("\r") || inputField.text.Contains("\n")) {
			// 入力チェックをして、改行を消す
			inputField.text = inputField.text.Replace("\r", string.Empty).Replace("\n", string.Empty);

			// 非アクティブにして、アクティブに戻そうとすると1フレーム待たないといけない
			StartCoroutine (DeselectInputField ());
		}
	}
	IEnumerator DeselectInputField(){
		yield return null;
		inputField.gameObject.SetActive (false);
		yield return null;
		inputField.gameObject.SetActive (true);

	}
	public void OnButtonClick(string buttonName){
		
		// Button names other than "ok" and "cancel" do nothing and leave the panel open.
		switch (buttonName) {
		case "ok":
			growModel.setName (inputField.text);
			_notify (inputField.text);
			GameService.changeState (GameService.STATE.NONE);
			Destroy (this.gameObject);
			break;
		case "cancel":
			GameService.changeState (GameService.STATE.NONE);
			Destroy (this.gameObject);
			break;
		}
	}
	void _notify(string input_name)
	{

		// An empty name has still been passed to setName, but no notification is posted for it.
		if (string.IsNullOrEmpty (input_name)) {
			return;
		}
		var hashtable = new System.Collections.Hashtable ();
		hashtable.Add ("input_name", input_name);

		NotificationCenter.DefaultCenter.PostNotification (this, "onNameChanged", hashtable);
	}
}
