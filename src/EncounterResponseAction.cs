using UnityEngine;

/// <summary>
/// What a drawn encounter card offers and what choosing it does. Amounts are bases scaled by the
/// quest number.
/// </summary>
[CreateAssetMenu]
public class EncounterResponseAction : ScriptableObject
{
	/// <summary>
	/// Button or title text.
	/// </summary>
	public string label;
	public string description;
	/// <summary>
	/// When set, the card offers these instead of this action.
	/// </summary>
	public EncounterResponseAction[] choices;

	[Header("Karma")]
	public bool affectsKarma;
	public int karmaValue;

	[Header("Luck draw")]
	public bool luckDrawAction;
	/// <summary>
	/// A luck draw picks one of these uniformly.
	/// </summary>
	public EncounterResponseAction[] luckOutcomes;

	[Header("Battle")]
	public bool battleAction;
	public EnemyPack enemyPack;
	public EncounterResponseAction afterBattleAction;

	[Header("Gain cards")]
	public bool gainCardsAction;
	public int gainCardsAmount;
	public EncounterResponseAction afterGainAction;

	[Header("Rewards")]
	public bool rewardAction;
	public bool rewardGold;
	public int goldAmount;
	public bool rewardGems;
	public int gemsAmount;
	public bool rewardHeal;
	public int healAmount;
	public bool rewardDamage;
	public int damageAmount;
	public bool rewardUnlockCard;
	public EncounterCardDefinition cardToUnlock;

	[Header("Curse")]
	public bool curse;
	public int curseDamage;
	public int curseDuration;

	[Header("Bless")]
	public bool bless;
	public int blessHeal;
	public int blessDuration;

	[Header("Steal cards")]
	public bool stealCards;
	public int stealAmount;
}
