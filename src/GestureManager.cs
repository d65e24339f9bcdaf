/*
 * Turns mouse presses into SINGLE or DOUBLE tap notifications posted as onGesture. A press on a 2D
 * collider becomes a pending tap. A second press on the same object before the pending time
 * reaches DOUBLE_CHECK_TIME sends DOUBLE; otherwise SINGLE is sent when the time runs out. Presses
 * over UI cancel any pending tap, and presses on empty ground are sent at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

// ジェスチャー管理用クラス
// ダブルタップを使えるようにするためのクラスです
// NotificationCenter経由で結果を通知します
// 通知はGameObject, Vector3, TYPEの三種類を渡します。地面をタップした場合は、Vector3のみ
public class GestureManager : MonoBehaviour
{
	public enum TYPE
	{
		SINGLE,
		DOUBLE
	}
	/// <summary>
	/// The second tap must land on the same collider within 0.3 s of the first; otherwise the
	/// first is sent as SINGLE.
	/// </summary>
	private float DOUBLE_CHECK_TIME = 0.3f;

	private int tap_count = 0;
	private float tap_sec = 0;
	private GameObject tapObject = null;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "onGesture");
	}

	void Update()
	{
		if (tap_count == 1) {
			// Time is added before this frame's press is handled, so the first press's own frame
			// adds nothing and counting starts on the next frame.
			tap_sec += Time.deltaTime;
		}

		// クリックされたら
		if (Input.GetMouseButtonDown(0)) {

			// 画面上のUIがクリックされたならイベントを発行しないで終了
			if (_isUiHit(Input.mousePosition)) {
				// Dropping the pending tap here means a press on UI between two object taps sends
				// neither SINGLE nor DOUBLE.
				_reset ();
				return;
			}
			// タップされたスクリーン座標を取得
			var pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// ヒットの取得
			var hit = Physics2D.OverlapPoint (pos);

			if (hit != null)
			{
				var o = hit.gameObject;
				// ダブルタップ用の2回目のタップだった場合
				if (tap_count == 1 && tapObject == o) {
					// ダブルタップ確定
					_notify (tapObject, TYPE.DOUBLE);
					_reset ();
				} else {
					// 初回またはシングルタップのリセットのためのリセット動作
					_reset ();

					// Pressing a different object replaces the pending tap without sending SINGLE
					// for the first object.
					tap_count = 1;
					tapObject = o;
				}
			} else {
				// A ground press leaves any pending object tap in place, so that tap can still
				// fire SINGLE later.
				_emptyTap ();
			}
		}

		// ダブルタップ経過時間計測
		if (tap_count == 1 && tap_sec >= DOUBLE_CHECK_TIME) {
			_notify (tapObject, TYPE.SINGLE);
			_reset ();
		}
	}

	private void _emptyTap()
	{
		Hashtable param = new Hashtable();
		var to = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		to.z = 0; // 2D用処理
		param.Add ("gameObject", null);
		param.Add ("vector3", to);
		param.Add ("type", TYPE.SINGLE);
		NotificationCenter.DefaultCenter.PostNotification(this, "onGesture", param);
	}

	// UIがヒットしているか
	private bool _isUiHit(Vector3 _scrPos)
	{
		PointerEventData pointer = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		pointer.position = _scrPos;
		List<UnityEngine.EventSystems.RaycastResult> result = new List<UnityEngine.EventSystems.RaycastResult>();

		UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointer,result);

		return result.Count > 0;
	}

	private void _reset()
	{
		tap_count = 0;
		tap_sec = 0;
		tapObject = null;
	}

	private void _notify(GameObject o, TYPE type)
	{
		Hashtable param = new Hashtable();
		param.Add ("gameObject", o);
		// The position sent is the object's position, not the point where the press landed.
		param.Add ("vector3", o.transform.position);
		param.Add ("type", type);
		NotificationCenter.DefaultCenter.PostNotification(this, "onGesture", param);
	}
}
