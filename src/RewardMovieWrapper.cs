/*
 * Chooses which reward movie type to play and forwards the play result to an optional callback.
 * The choice depends on the pet's age in days and the platform, with an even random pick between
 * the two types otherwise.
 */
using UnityEngine;
using Tack;
using ObroLin;

public class RewardMovieWrapper : MonoBehaviour {

	// 広告返却
	public static void playMovieByGrowUIButton(System.Action<bool> callback=null)
	{
		switch (_getRandomMovieType()) 
		{
			case ObroLin.ADService.TYPE.UNITY_ADS:
				Tack.SingletonMonoBehaviour<ADService>.Instance.playMovie ((bool res) => {
					// A null callback is allowed; the result is then discarded.
					if (callback != null) callback (res);
				});
				break;
			case ObroLin.ADService.TYPE.MAIO:
				Tack.SingletonMonoBehaviour<ADService>.Instance.playMovieSecondary ((bool res) => {
					if (callback != null) callback (res);
				});
				break;
		}
	}
	/**
	 * どの広告を再生するかをランダムで決める
	 */
	static ObroLin.ADService.TYPE _getRandomMovieType()
	{
		GrowModel growModel = Object.FindObjectOfType<GrowModel> ();
		int limit_day = 30;

		// Pets aged 30 days or less, and platforms without the secondary network, always get the first ad type.
		if (growModel.getLifeDays () <= limit_day || !GameUtil.isIOS ()) {
			return ObroLin.ADService.TYPE.UNITY_ADS;
		} 

		int range_min = 1;
		int range_max = 3;
		// Integer Random.Range excludes range_max, so rand_num is 1 or 2, each about half the
		// time.
		int rand_num = Random.Range (range_min,range_max);

		switch (rand_num) {
		case 1:
			return ObroLin.ADService.TYPE.UNITY_ADS;
		case 2:
			return ObroLin.ADService.TYPE.MAIO;
		}
		// Covers any other number so every path returns a type.
		return ObroLin.ADService.TYPE.UNITY_ADS;
	}
}
