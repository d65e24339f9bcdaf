/*
 * Schedules local push reminders from a GrowModel snapshot. It first clears any pending
 * notifications. Then, for each threshold the current meter is above, it sets a notification to
 * fire after the minutes the linear decay needs to reach that threshold. Fullness gets reminders
 * at 50 and 10, cleanliness at 20, and each text is looked up with the pet's name.
 */
using UnityEngine;

public class GrowPush : MonoBehaviour {

	public static void setNotifications( GrowModel growModel )
	{
		// Clearing first keeps repeated calls from stacking duplicate reminders.
		Tack.LocalPushWrapper.clear();

		float base_time = growModel.FULLNESS_BASE_TIME;
		float conv_base_time = growModel.CLEANESS_BASE_TIME;

		// Values come from param, so they are as fresh as the last _updateParam.
		float fullness = growModel.param.fullness;
		float cleaness = growModel.param.cleaness;

		string animal_name = growModel.param.name;

		_setFullnessNotifications( fullness, base_time, animal_name );
		_setCleanessNotifications( cleaness, conv_base_time, animal_name );
	}

	private static void _setFullnessNotifications( float current, float base_time, string animal_name )
	{
		// --- 50%
		float next = 50.0f;
		int minutes = _makeMinutes( current, base_time, next );
		if ( minutes > 0 )
		{
			Tack.LocalPushWrapper.setNotification( _makeNotification(
				StringManager.Instance.get( "PUSH_FULLNESS_MIDDLE_TITLE", animal_name ), 
				StringManager.Instance.get( "PUSH_FULLNESS_MIDDLE_MESSAGE", animal_name ),  minutes						) );

		}

		// --- 10%
		next = 10.0f;
		minutes = _makeMinutes( current, base_time, next );
		if ( minutes > 0 )
		{
			Tack.LocalPushWrapper.setNotification( _makeNotification(
				StringManager.Instance.get( "PUSH_FULLNESS_BOTTOM_TITLE", animal_name ), 
				StringManager.Instance.get( "PUSH_FULLNESS_BOTTOM_MESSAGE", animal_name ), 
				minutes
				) );
		}
	}

	private static void _setCleanessNotifications( float current, float base_time, string animal_name )
	{
		// --- 20%
		float next = 20.0f;
		int minutes = _makeMinutes( current, base_time, next );
		if ( minutes > 0 )
		{
			Tack.LocalPushWrapper.setNotification( _makeNotification(
				StringManager.Instance.get( "PUSH_CLEANESS_BOTTOM_TITLE", animal_name ), 
				StringManager.Instance.get( "PUSH_CLEANESS_BOTTOM_MESSAGE", animal_name ),
				minutes
				) );
		}
	}

	private static Tack.LocalPushWrapper.Notification _makeNotification( string title, string message, int minutes )
	{
		Tack.LocalPushWrapper.Notification n = Tack.LocalPushWrapper.create();
		n.title = title;
		n.message = message;
		n.minutes = minutes;

		return n;
	}

	private static int _makeMinutes( float current, float base_time, float timing )
	{
		// base_time / 100 is the seconds needed to lose one point; fullness going from 70 to 50
		// takes 20 × 3456 = 69120 s, floored to 1152 minutes. A meter at or below the threshold
		// returns 0, and callers then skip that reminder.
		float one = base_time / 100.0f;
		float diff = current - timing;
		if ( diff <= 0 ) return 0;

		float second = diff * one;
		float minutes = second / 60.0f;

		return Mathf.FloorToInt( minutes );
	}
}
