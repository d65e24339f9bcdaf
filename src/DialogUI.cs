/*
 * Builds one dialog from a DialogManager.Param. Awake looks up the named children of Container.
 * render fills or hides the title and message, sets an optional image, clones the Button template
 * once per button name and then scales the container in. A button click reports its name through
 * the callback and scales the dialog out before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogUI : MonoBehaviour
{
	private Transform _container;
	private Transform _title;
	private Transform _message;
	private Transform _button;
	private Transform _image;

	void Awake()
	{
		_container = transform.FindChild ("Container");
		_title = _container.FindChild ("TitleText");
		_message = _container.FindChild ("MessageText");
		_button = _container.FindChild ("Button");
		_image = _container.FindChild ("Image");
	}

	public void render(DialogManager.Param param)
	{
		if (param.title != null) {
			_title.GetComponent<Text> ().text = param.title;
		} else {
			_title.gameObject.SetActive (false);
		}
		if (param.message != null) {
			_message.GetComponent<Text> ().text = param.message;
		} else {
			_message.gameObject.SetActive (false);
		}

		if (param.sprite != null) {
			_image.GetComponent<Image> ().sprite = param.sprite;
			_image.GetComponent<LayoutElement> ().preferredHeight = 200;
		}

		for (int i = 0; i < param.buttonNames.Length; i++) {
			string name = param.buttonNames [i];
			var button = _createButton ();
			button.GetComponentInChildren<Text> ().text = name;
			// Only the button whose position equals cancel_index gets the red tint; the -1 from
			// createParam matches none.
			if (i == param.cancel_index) {
				button.GetComponent<Image> ().color = new Color (1, 0.3f, 0.3f, 1);
			}
			button.GetComponent<Button> ().onClick.AddListener (() => {
				// Disabling first stops repeated clicks during the 0.2 s closing tween from
				// calling the callback again.
				button.GetComponent<Button>().enabled = false;
				if (param.callback != null) {
					param.callback(name);
				}
				_hide();
			});

			button.SetParent (_container, false);
		}
		// The template is hidden only after cloning, so each clone starts active even though the
		// template ends up inactive.
		_button.gameObject.SetActive (false);
		_show ();
	}

	private void _show()
	{
		var rect = _container.GetComponent<RectTransform> ();
		rect.localScale = Vector3.zero;
		rect.DOScale (Vector3.one, 0.2f).SetEase (DG.Tweening.Ease.Linear);
	}

	private void _hide()
	{
		var rect = _container.GetComponent<RectTransform> ();
		// Destroying the whole dialog object on completion lets DialogManager see its ui as null
		// and show the next queued dialog.
		rect.DOScale (Vector3.zero, 0.2f).SetEase (DG.Tweening.Ease.InBack)
			.OnComplete(()=> {Destroy(gameObject);} );
	}

	private Transform _createButton()
	{
		var Obj = (GameObject)Instantiate (_button.gameObject);
		return Obj.transform;
	}
}
