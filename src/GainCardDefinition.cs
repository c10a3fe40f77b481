/*
 * Editable asset describing a gain card: its look, mana cost, projectile, aim pattern and the
 * effects it applies on impact. Per-level value tables hold damage, healing, stun, slow, cripple,
 * damage over time and critical chance. Level getters read the table entry for a level, clamped to
 * the table's ends. Effect images fall back to the card's own image when no override is set.
 */
using UnityEngine;

[CreateAssetMenu]
public class GainCardDefinition : ScriptableObject
{
	public enum AIM_RADIUS
	{
		SINGLE_TARGET_LOCKED,
		THREE_IN_ROW_LOCKED,
		ADJACENT_4_LOCKED,
		ADJACENT_8_LOCKED,
		SINGLE_TARGET_FREE,
		TWO_BY_SIDE_FREE,
		TWO_BY_SIDE_OR_UP_FREE,
		SQUARE_FREE,
		ADJACENT_4_FREE,
		SQUARE6_FREE
	}
	
	public int id;
	public Sprite image;
	public new string name;
	public string description;
	/// <summary>
	/// The adventure avatar reads this to give an empty hand a damage-dealing card first.
	/// </summary>
	public bool isDamageDealing;
	
	public int manaCost = 1;
	
	[Header("Projectile")]
	public bool useProjectile;	public GameObject projectileParticlePrefab;
	public AudioClip[] projectileAudioClips;
	public float projectileSpeed = 1f;
	
	[Header("Aim/Radius/Block")]
	public bool freeAim = true;
	public AIM_RADIUS impactRadius = AIM_RADIUS.SINGLE_TARGET_FREE;
	public bool canBeBlocked;
	
	[Header("Impact Effect")]
	public GameObject impactParticlePrefab;
	public AudioClip[] impactAudioClips;
	
	[Header("Damage")]
	public bool damages = true;
	
	[Header("Shake")]
	public bool shakeTiny;
	public bool shakeSmall;
	public bool shakeBig;
	
	/// <summary>
	/// Level tables count from level 1, so entry 0 serves level 1; see GetInt.
	/// </summary>
	public int[] impactDamage;
	public bool impactHealsPlayer;
	public int[] impactPlayerHealAmount;
	[Header("Stun")]
	public bool stuns;
	public float[] stunDuration;
	public Sprite overideStunImage;
	[Header("Slow")]
	public bool slows;
	public float[] slowDuration;
	public float[] slowSpeedMultiplier;
	public Sprite overideSlowImage;
	[Header("Cripple")]
	public bool cripples;
	public float[] crippledDuration;
	public float[] crippledDmgMultiplier;
	public Sprite overideCrippledImage;
	[Header("DOT")]
	public bool dot;
	[Tooltip("Self-Stackable DOTs do not use IDs")]
	public bool selfStackable;
	[Tooltip("Non Self-Stackable DOTs use ID. ID = [0..9]")]
	public int nonSelfStackableDOT_ID;
	public float[] dotDuration;
	public int[] dotDmgPerTick;
	public float[] dotTickDuration;
	public Sprite overideDOTImage;
	public bool dotHealsPlayer;
	public int[] dotPlayerHealAmount;
	[Header("Crit")]
	public bool crit; // crit enabled
	public float[] critChance;
	
	public Sprite GetStunImage()
	{
		return GetEffectImage(overideStunImage);
	}
	
	public Sprite GetSlowImage()
	{
		return GetEffectImage(overideSlowImage);
	}

	public Sprite GetCrippleImage()
	{
		return GetEffectImage(overideCrippledImage);
	}

	public Sprite GetDOTImage()
	{
		return GetEffectImage(overideDOTImage);
	}
	
	private Sprite GetEffectImage(Sprite effectImage)
	{
		// A missing override falls back to the card image.
		return effectImage != null ? effectImage : image;
	}
	
	public int GetImpactDamage( int level)
	{
		return GetInt(impactDamage, level);
	}
	
	public int GetImpactPlayerHealAmount( int level)
	{
		return GetInt(impactPlayerHealAmount, level);
	}
	
	public float GetStunDuration( int level)
	{
		return GetFloat(stunDuration, level);
	}
	
	public float GetSlowDuration( int level)
	{
		return GetFloat(slowDuration, level);
	}

	public float GetSlowSpeedMultiplier( int level)
	{
		return GetFloat(slowSpeedMultiplier, level);
	}

	public float GetCrippleDuration( int level)
	{
		return GetFloat(crippledDuration, level);
	}

	public float GetCrippleDmgMultiplier( int level)
	{
		return GetFloat(crippledDmgMultiplier, level);
	}
	
	public float GetDOTDuration( int level)
	{
		return GetFloat(dotDuration, level);
	}
	
	public int GetDOTDmgPerTick( int level)
	{
		return GetInt(dotDmgPerTick, level);
	}
	
	public int GetDOTPlayerHealAmount( int level)
	{
		return GetInt(dotPlayerHealAmount, level);
	}
	
	public float GetDOTTickDuration( int level)
	{
		return GetFloat(dotTickDuration, level);
	}

	public float GetCritChance( int level)
	{
		// Crit chance is zero whenever crit is off, whatever the table holds.
		return crit ? GetFloat(critChance, level) : 0;
	}
	
	/// <summary>
	/// With three entries, level 1 reads index 0, level 5 reads index 2, and level 0 or below reads
	/// index 0. Any table that is read must hold at least one entry.
	/// </summary>
	int GetInt(int[] levels, int level)
	{
		// Clamp level to the available values
		int clamppedLevel = Mathf.Clamp(level-1,0,levels.Length-1);
		int value = levels[clamppedLevel];
		
		return value;
	}
	
	/// <summary>
	/// Uses the same level clamping as GetInt, for float tables.
	/// </summary>
	float GetFloat(float[] levels, int level)
	{
		// Clamp level to the available values
		int clamppedLevel = Mathf.Clamp(level-1,0,levels.Length-1);
		float value = levels[clamppedLevel];
		
		return value;
	}
}
