/*
 * Plays the secondary reward movie on each button press and, only when the callback reports
 * success, grants a random point bonus and queues a dialog showing the amount. DialogManager and
 * PointModel are found in Awake, so both must already be in the scene.
 */
using UnityEngine;
using Tack;
using ObroLin;

public class MovieButtonWrapper : MonoBehaviour {

	DialogManager dialogManager;
	PointModel pointModel;

	void Awake(){
		dialogManager = Object.FindObjectOfType<DialogManager> ();
		pointModel = Object.FindObjectOfType<PointModel> ();
	}
	/**
	 * ボタン押すたびに呼ばれる
	 */
	public void onClickButton(){
		Tack.SingletonMonoBehaviour<ADService>.Instance.playMovieSecondary ((bool res) => 
		{
			if(res){
				_point();
			}
		});
	}
	/**
	 * ポイントの付与
	 */
	void _point(){
		// Integer Random.Range excludes the maximum, so the bonus is 2 to 5 points.
		int rand_point = Random.Range (2, 6);
		pointModel.increasePoint (rand_point);

		var dialog_param = DialogManager.createParam ();
		dialog_param.title = StringManager.Instance.get ("MOVIE_POINT_GET_ROW_RESULT_TITLE");
		dialog_param.message = StringManager.Instance.get("MOVIE_POINT_GET_ROW_RESULT_MESSAGE",rand_point.ToString());
		dialogManager.add (dialog_param);
	}
}
