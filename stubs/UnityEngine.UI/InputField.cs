// Stand-in for Unity UI's InputField: setting text raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string _text = "";

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

		public string text {
			get { return _text; }
			set {
				if (_text == value) return;
				_text = value ?? "";
				onValueChanged.Invoke(_text);
			}
		}
	}
}
