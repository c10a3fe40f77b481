/*
 * Wraps three profile values as properties that read the saver on each get and write to it on each
 * set, keeping no copy in the component.
 */
using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// Name, portrait and the chest booster flag, saved on change.
/// </summary>
public class PlayerProfile : MonoBehaviour
{
	public string Name
	{
		// A name never saved falls back to the fixed default.
		get { return Game.Exists("Profile.Name") ? Game.Load<string>("Profile.Name") : "玩家"; }
		set { Game.Save<string>(value, "Profile.Name"); }
	}

	public int ProfileImageIndex
	{
		get { return Game.Load<int>("Profile.ProfileImageIndex"); }
		set { Game.Save<int>(value, "Profile.ProfileImageIndex"); }
	}

	public bool ChestBoosterBought
	{
		get { return Game.Load<bool>("Profile.ChestBoosterBought"); }
		set { Game.Save<bool>(value, "Profile.ChestBoosterBought"); }
	}
}
