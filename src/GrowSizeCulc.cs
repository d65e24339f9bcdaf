/*
 * Static helpers for piecewise-linear growth; GrowModel adds up several getAttachSize ramps to
 * build its size curve.
 */
using UnityEngine;

public class GrowSizeCulc : MonoBehaviour {

	/// <summary>
	/// Returns 0 up to start_day, then rises linearly to max_attach at end_day and stays there;
	/// with start 10, end 100 and max 100, day 55 gives 45 × 100/90 = 50.
	/// </summary>
	public static float getAttachSize( float current_day, float start_day, float end_day, float max_attach )
	{
		if ( current_day <= start_day )
			return 0;

		float range_day = end_day - start_day;
		float one_attach = max_attach / ( end_day - start_day );
		float diff_day = Mathf.Clamp( current_day, start_day, end_day ) - start_day;
		float attach = diff_day * one_attach;

		return attach;
	}

	public static float func01( float x, float min_x, float max_x )
	{
		if ( x <= min_x )
		{
			return 0.0f;
		}
		else
		{
			// Each of these returns 0 at or below min_x; above it, x is clamped to max_x and
			// returned as is here, or divided by ten in func02, func03 and top, which has no upper
			// clamp.
			x = Mathf.Clamp( x, min_x, max_x );
			float y = x * 1.0f;
			return y;
		}
	}

	public static float func02( float x, float min_x, float max_x )
	{
		if ( x <= min_x )
		{
			return 0.0f;
		}
		else
		{
			x = Mathf.Clamp( x, min_x, max_x );
			float y = x / 10.0f;
			return y;
		}
	}

	public static float func03( float x, float min_x, float max_x )
	{
		if ( x <= min_x )
		{
			return 0.0f;
		}
		else
		{
			x = Mathf.Clamp( x, min_x, max_x );
			float y = x / 10.0f;
			return y;
		}
	}

	public static float top( float x, float min_x )
	{
		if ( x <= min_x )
		{
			return 0.0f;
		}
		else
		{
			float y = x / 10.0f;
			return y;
		}
	}
}
