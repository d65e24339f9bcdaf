using System;

/// <summary>
/// Date helpers; dates are saved as DateTime.ToBinary strings.
/// </summary>
public static class DateUtil
{
	public static DateTime getNow()
	{
		return DateTime.Now;
	}

	public static string toBinaryStr(DateTime date)
	{
		return date.ToBinary().ToString();
	}

	public static DateTime parseFromBinaryStr(string str)
	{
		return DateTime.FromBinary(long.Parse(str));
	}

	// Seconds passed since the given time.
	public static double getPassedTime(DateTime date)
	{
		return (getNow() - date).TotalSeconds;
	}
}
