/*
 * Three counters that read the saver on every get and write to it on every set, so an increment
 * such as ChestsOpened++ is one load followed by one save.
 */
using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// Counters, saved on change.
/// </summary>
public class PlayerStats : MonoBehaviour
{
	public int ChestsOpened
	{
		get { return Game.Load<int>("Stats.ChestsOpened"); }
		set { Game.Save<int>(value, "Stats.ChestsOpened"); }
	}

	public int AdventuresEmbarked
	{
		get { return Game.Load<int>("Stats.AdventuresEmbarked"); }
		set { Game.Save<int>(value, "Stats.AdventuresEmbarked"); }
	}

	public int FreeChestsOpened
	{
		get { return Game.Load<int>("Stats.FreeChestsOpened"); }
		set { Game.Save<int>(value, "Stats.FreeChestsOpened"); }
	}
}
