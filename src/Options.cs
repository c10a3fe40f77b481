using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// Sound settings, both on for a new player, saved on change.
/// </summary>
public class Options : MonoBehaviour
{
	public bool MusicOn
	{
		get { return !Game.Exists("Options.MusicOn") || Game.Load<bool>("Options.MusicOn"); }
		set { Game.Save<bool>(value, "Options.MusicOn"); }
	}

	public bool SoundsOn
	{
		get { return !Game.Exists("Options.SoundsOn") || Game.Load<bool>("Options.SoundsOn"); }
		set { Game.Save<bool>(value, "Options.SoundsOn"); }
	}
}
