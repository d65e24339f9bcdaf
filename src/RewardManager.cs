/*
 * Gates a share reward by the time elapsed since the stored last-reward date, grants the reward
 * points and shows a ticker message. Checking, granting and recording the date are separate calls,
 * and addPictureReward does not touch the stored date, so the cooldown restarts only when
 * updatePictureRewardDate runs.
 */
using UnityEngine;
using Tack;
using ObroLin;

public class RewardManager : MonoBehaviour {

	GrowModel growModel;
	PointModel pointModel;
	Sick.TickerManager tickerManager;

	void Awake(){
		growModel = Object.FindObjectOfType<GrowModel> ();
		pointModel = Object.FindObjectOfType<PointModel> ();
		tickerManager = Object.FindObjectOfType<Sick.TickerManager> ();
	}
	/**
	 * ツイート報酬を手に入れるか
	 */
	public bool canPictureReward()
	{
		bool is_ok = false;
		// Converts hours to seconds for comparison with the elapsed time; an interval of 24 would
		// give 86400.
		float intervalSec = Define.SHARE_REWARD_INTERVAL_HOUR * 60 * 60;
		var date_str = SaveWrapper.getString (KeyDefine.LAST_REAWRD_SHARE_DATE);

		// 一度も共有報酬を受け取ったことがない場合
		if (string.IsNullOrEmpty (date_str)) {
			// No stored date means no reward has been recorded yet, so the first one is always
			// allowed.
			is_ok = true;
		} else {
			// 最後に共有報酬をもらった日からの経過時間(秒)を取得
			var d = DateUtil.getPassedTime (DateUtil.parseFromBinaryStr (date_str));
			// 経過時間が報酬を獲得できる時間経過していれば、
			if (d >= intervalSec) {
				is_ok = true;
			} 
		}
		return is_ok;
	}
	/**
	 * ツイート報酬の取得日を更新
	 */
	public void updatePictureRewardDate()
	{
		// Stored in the same binary-string form that canPictureReward parses back.
		var now_binary_date = DateUtil.toBinaryStr (DateUtil.getNow ());
		SaveWrapper.setString (KeyDefine.LAST_REAWRD_SHARE_DATE, now_binary_date);
	}
	/**
	 * ツイート報酬を加算する
	 */
	public void addPictureReward()
	{
		int point = Define.TWEET_REWARD_POINT;
		int hour = Define.SHARE_REWARD_INTERVAL_HOUR;
		pointModel.increasePoint (point);
		tickerManager.add (StringManager.Instance.get ("TWEET_REWARD_POINT_GET",point.ToString()));
	}
}
