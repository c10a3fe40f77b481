/*
 * Scene singleton that holds the player's option, card, quest, adventure, stats, karma and profile
 * components and exposes each one through a static property. The first instance to wake becomes
 * the singleton, and later ones destroy their game object. The static accessors return null when
 * no instance exists, so callers can reach player state without holding a reference.
 */
using UnityEngine;
using BrivaVia.Lantelin;

public class Player : MonoBehaviour
{
	private static Player instance = null;
	
	public Options options;
	public PlayerCards cards;
	public PlayerQuests quests;
	public AdventureAvatar adventureAvatar;
	public Adventure adventure;
	public PlayerStats stats;
	public PlayerKarma karma;
	public PlayerProfile profile;
	
	public static Player Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		// First we check if there are any other instances conflicting
		if(instance == null)
		{
			// here we save our singleton instance
			instance = this;
		}
		// Second we check if the instance is another
		else if (instance != this)
		{
			// Destroy other instances
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		// Clearing only when this is the stored instance keeps a destroyed duplicate from wiping
		// the live singleton.
		if (instance == this)
			instance = null;
	}
	
	// Static Player
	static public Options Options
	{
		get
		{
			return Instance == null ? null : Instance.options;
		}
	}
	
	static public PlayerCards Cards
	{
		get
		{
			return Instance == null ? null : Instance.cards;
		}
	}
	
	static public PlayerQuests Quests
	{
		get
		{
			return Instance == null ? null : Instance.quests;
		}
	}
	
	static public AdventureAvatar AdventureAvatar
	{
		get
		{
			return Instance == null ? null : Instance.adventureAvatar;
		}
	}

	static public Adventure Adventure
	{
		get
		{
			return Instance == null ? null : Instance.adventure;
		}
	}
	
	static public PlayerStats Stats
	{
		get
		{
			return Instance == null ? null : Instance.stats;
		}
	}
	
	static public PlayerKarma Karma
	{
		get
		{
			return Instance == null ? null : Instance.karma;
		}
	}
	
	public static PlayerProfile Profile
	{
		get
		{
			return Instance == null ? null : Instance.profile;
		}
	}
}
