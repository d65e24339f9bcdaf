/*
 * Periodically spawns a treasure chest when the game is idle, the first-goods tutorial flag is
 * saved, and at least an hour has passed since the last chest. The spawn time is stored as a
 * binary date string, and the one-hour check reads that string back.
 */
using UnityEngine;

public class TreasureManager : MonoBehaviour {
	public GameObject treasurePrefab;
	GameObject treasureInst;
	float _time;

	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		// 30秒に一回判定
		if( _time >= 30f ){
			_check();
			_time = 0f;
		}
	}

	void _check(){
		if( GameService.state != GameService.STATE.NONE ){
			return;
		}
		if( GameService.layout_state != GameService.LAYOUT_STATE.NONE ){
			return;
		}

		if( !SaveWrapper.getBool (KeyDefine.TUTO_FIRST_GET_GOODS) ){
			return;
		}

		if( _canTreasureTime() ){
			_createTreasure(); 
		}
	}

	void _createTreasure(){
		GameObject obj = Instantiate(treasurePrefab) as GameObject;
		obj.transform.position = new Vector3 (-2, 5, 0);
		obj.GetComponent<Treasure> ().drop ();
		treasureInst = obj;
		// 日付は更新はこのタイミングで行う
		string date = DateUtil.toBinaryStr (DateUtil.getNow ());
		SaveWrapper.setString (KeyDefine.LAST_TREASURE_VIDEO_DATE, date);
	}

	/***
 	* 宝箱を出すかどうか判定
 	*/
	bool _canTreasureTime(){
		bool cst = false;

		float STOCK_TIME_SEC = 3600f;
		string date = SaveWrapper.getString (KeyDefine.LAST_TREASURE_VIDEO_DATE);

		// With no saved date, for example on a first run, a chest is allowed at once.
		if( string.IsNullOrEmpty( date ) ){
			cst = true;	
		}else{				
			double past = DateUtil.getPassedTime (DateUtil.parseFromBinaryStr (date));
			if (past >= STOCK_TIME_SEC) {
				cst = true;
			}
		}
		return cst;
	}
}
