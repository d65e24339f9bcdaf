/*
 * Drives one treasure chest: it falls into place, a tap on it asks the player whether to watch a
 * video ad, and a completed ad opens the chest and awards random points. is_ground and has_taped
 * gate the tap handler, so it reacts only once the fall has finished and while no dialog or ad is
 * in progress.
 */
using UnityEngine;
using DG.Tweening;

public class Treasure : MonoBehaviour {

	PointModel pointModel;
	DialogManager dialogManager;

	Animator _animator;

	bool is_ground;
	bool has_taped;

	// Use this for initialization
	void Awake () {
		pointModel = GameObject.FindObjectOfType<PointModel> ();
		dialogManager = GameObject.FindObjectOfType<DialogManager> ();
		_animator = this.GetComponent<Animator>();
		NotificationCenter.DefaultCenter.AddObserver (this, "onGesture");
	}

	public void drop(){
		// Linear tween to y = -2 over five seconds; taps are ignored until it completes.
		this.transform.DOMoveY (-2f, 5f).SetEase (Ease.Linear).OnComplete(()=>{
			is_ground = true;
		});
	}

	void _open(){
		_animator.SetTrigger("Open");
		Vector3 pos = this.transform.position;
		// Nudges the chest after the open animation is triggered; the result dialog follows one
		// second later.
		pos.x -= 0.03f;
		pos.y += 0.15f;
		this.transform.position = pos;
		GameUtil.Instance.wait (1f, ()=>{
			_treasureResult();
		});
	}

	void _treasureResult(){
		// Integer Range excludes the maximum, so the award is 10 to 29 points.
		int point = UnityEngine.Random.Range (10, 30);
		pointModel.increasePoint (point);

		DialogManager.Param createParam = DialogManager.createParam();
		createParam.message = StringManager.Instance.get("TREASURE_OPEN_MESSAGE", point.ToString() );
		createParam.cancel_index = 1;
		// Any button closes the result and removes the chest.
		createParam.callback = (btn_name)=>{
			_destroy();
		};
		dialogManager.add(createParam);
	}

	void _tap(){
		has_taped = true;
		DialogManager.Param createParam = DialogManager.createParam();
		createParam.title = StringManager.Instance.get("TREASURE_DIALOG_TITLE", null);
		createParam.message = StringManager.Instance.get("TREASURE_DIALOG_MESSAGE", null);
		createParam.buttonNames = new string[] { "OK", "Cancel" };
		createParam.cancel_index = 1;
		createParam.callback = (btn_name)=>{
			if( btn_name == "OK" ){
				_movie();
			}else{
				_destroy();
			}
		};
		dialogManager.add(createParam);
	}

	void _destroy(){
		Destroy(this.gameObject);
	}

	void _movie (){
		ObroLin.ADService.Instance.playMovie((res)=>{
			// If the ad fails or is skipped the chest stays and can be tapped again.
			if( res ){
				_open();
			}else{
				has_taped = false;
			}
		});
	}

	private void onGesture(NotificationCenter.Notification n){
		if( !is_ground ){
			return;
		}
		if( has_taped ){
			return;
		}

		GameObject touchd = (GameObject)n.data["gameObject"];
		Debug.Log( touchd );
		if( touchd == this.gameObject ){
			_tap();
		}
	}
}
