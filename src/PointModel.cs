/*
 * Keeps the player's point balance in saved preferences and mirrors it into param.point, reloading
 * it and posting "onChangePoint" after each change. Increases also play a sound effect and post
 * "onGainPoint"; negative amounts are rejected with an error log and change nothing.
 */
using UnityEngine;

public class PointModel : MonoBehaviour {

	/*	SaveDataParam */
	public class Param{
		public int point;
		public Param(){}
	}

	public Param param = new Param();

	// Use this for initialization
	void Start () {
		_updateParam ();
	}

	// Update is called once per frame
	void Update () {
	}
	/**
	 * 購入可能か
	 */
	public bool canBuy(int price)
	{
		// A price equal to the balance is affordable: 10 points can buy a 10-point item.
		if (param.point >= price) {
			return true;
		}
		return false;
	}
	/**
	 * ポイントを増やす
	 */
	public void increasePoint(int value)
	{
		if (value >= 0) {
			Tack.SingletonMonoBehaviour<AudioControlService>.Instance.playSe ("one23");
			// The new total is computed from the cached param.point, so it depends on _updateParam
			// having run in Start.
			SaveWrapper.setInt (KeyDefine.POINT_KEY, param.point + value);
			// Posted before the reload, so at this moment storage already holds the new total
			// while param.point still holds the old one.
			_notifyGainPoint ();		// 獲得NotifyPost
			_updateParam ();		// 増やした時のみ、ポイント獲得OK表示があるので、ここで初期化する
		} else {
			Debug.LogError ("value must be plus");
		}
	}
	/**
	 * ポイントを減らす
	 */
	public void decreasePoint(int value)
	{
		if (value >= 0) {
			SaveWrapper.setInt (KeyDefine.POINT_KEY, param.point - value);
			_updateParam ();
		} else {
			Debug.LogError ("value must be plus");
		}
	}
	//固体のパラメータを更新
	void _updateParam(){
		// A fresh save has no key yet, so this stores and returns the starting balance of 10.
		int point = SaveWrapper.getInt(KeyDefine.POINT_KEY,10);
		param.point =  point;
		_notify ();
	}
	void _notify()
	{
		NotificationCenter.DefaultCenter.PostNotification (this,"onChangePoint");
	}
	void _notifyGainPoint()
	{
		NotificationCenter.DefaultCenter.PostNotification (this,"onGainPoint");
	}

}
