/*
 * Editable asset holding an enemy's base stats and the parameters of its optional heal, bloodlust,
 * fireball and minion-spawn abilities. Each ability is switched on by its hasAbility flag, which
 * the AI scorers read.
 */
using UnityEngine;

[CreateAssetMenu]
public class EnemyDefinition : ScriptableObject
{
	/// <summary>
	/// Hides the inherited Object.name with a serialized field of its own.
	/// </summary>
	public new string name;
	public string description;
	public Sprite image;
	public bool flipImage;
	
	public int hp = 3;		public int dmg = 1;		public float attackTime = 1;	[Header("Heal")]
	public bool hasAbilityHeal = false;
	public int healAmount = 3;	public float healTime = 1;	[Header("Bloodlust")]
	public bool hasAbilityBloodlust = false;
	public float bloodlustCastTime = 1;	public int bloodlustEffectDuration = 10;	public float bloodlustDamageMultiplier = 1.5f;	public float bloodlustSpeedMultiplier = 1.5f;	public Sprite bloodlustEffectImage;	[Header("Fireball")]
	public bool hasAbilityFireball = false;
	public int fireballDmg = 3;		public float fireballCastTime = 1;	public float fireballProbability = 0.3f;	[Header("Spawn Minions")]
	public bool hasAbilitySpawn = false;
	public float spawnCastTime = 1;	public EnemyDefinition minionsDefinifion;
}
