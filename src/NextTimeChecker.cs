using System;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// Tells whether a period has passed since the last saved check.
/// </summary>
public class NextTimeChecker
{
	/// <summary>
	/// The shop's day: 24 hours from its last refresh.
	/// </summary>
	public static readonly NextTimeChecker ShopRefresh_Hours = new NextTimeChecker("NextTime.ShopRefresh", 24);

	string key;
	int hours;

	public NextTimeChecker(string key, int hours)
	{
		this.key = key;
		this.hours = hours;
	}

	/// <summary>
	/// True when never checked, or when the period has passed since the last check.
	/// </summary>
	public bool IsNextGameDay()
	{
		return !Game.Exists(key) || DateTime.Now >= DateTime.FromBinary(Game.Load<long>(key)).AddHours(hours);
	}

	public void SetCheckAtNow()
	{
		Game.Save<long>(DateTime.Now.ToBinary(), key);
	}
}
