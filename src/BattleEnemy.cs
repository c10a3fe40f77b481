/*
 * Drives one enemy card in battle: it holds HP and damage, shows them on the card, and runs a loop
 * in which the AI chooses an action, a jittered timer fills the action bar, and the action fires
 * before the next choice. Timed effects (bloodlust, stun, slow, crippled) each hold one effect
 * spot and multipliers that feed Dmg or SpeedModifier, and Update counts them down each frame
 * alongside the DOT manager. Heal and bloodlust casts mark their targets through public flags,
 * which Die and the finishing callbacks clear. The loop starts only when StartBattle runs.
 */
using System;
using Apex.AI;
using DG.Tweening;
using EnergyBarToolkit;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Script to attach to enemy in the battle scene.
/// </summary>
public class BattleEnemy : MonoBehaviour
{
	#region Prefab

	// art

	public Image cardImage;
	public Text hpText;
	public Text dmgText;
	public EnergyBar actionBar;
	public FilledRendererUGUI actionBarAppearance;
	public Color meleeColor;
	public Color healColor;
	public Color bloodlustColor;
	public Color fireballColor;
	public Color spawnMinionsColor;
	public DOTManager dotManager;
	public Animator anim;

	public AudioSource audio;

	public EffectManager effectManager;

	#endregion

	#region Private variables

	/// <summary>
	/// Set only through Definition; Refresh reads its image, so Refresh must not run before a
	/// definition is assigned.
	/// </summary>
	EnemyDefinition definition;

	int hp;
	int baseDmg;

	float baseAttackTime;

	bool aimedAt;

	/// <summary>
	/// Index of the effect spot each effect holds, or -1 when it holds none; Activate reuses a held
	/// spot and Deactivate returns it.
	/// </summary>
	int bloodlustEffectIndex = -1;
	int stunEffectIndex = -1;
	int slowEffectIndex = -1;
	int dotEffectIndex = -1;
	int crippledEffectIndex = -1;

	/// <summary>
	/// Each multiplier starts at 1 and goes back to 1 on deactivation; the three speed ones
	/// multiply into SpeedModifier and the two damage ones into Dmg.
	/// </summary>
	float bloodlustSpeedModifier = 1f;
	float stunSpeedModifier = 1f;
	float slowSpeedModifier = 1f;
	float bloodlustDmgMultiplier = 1f;
	float crippledDmgMultiplier = 1f;

	EnemyContext context;
	public Action<BattleEnemy> OnDeathEvent;
	public Action<BattleEnemy> OnDeathAnimDoneEvent;

	bool initialized;

	/// <summary>
	/// State of the pending action: remaining and total seconds, the callback, and whether the
	/// countdown runs.
	/// </summary>
	float remainingTimeToPerform;
	float timeToPerform;
	Action actionToPerform;
	bool performActionEnabled;

	/// <summary>
	/// Target of the heal being cast, kept so its death handler can be removed when the cast ends
	/// or this enemy dies.
	/// </summary>
	BattleEnemy healingAlly;

	#endregion

	#region Sprops

	public EnemyDefinition Definition
	{
		get { return definition; }
		set
		{
			definition = value;
			// MaxHP and HP are set before baseDmg, so the Refresh inside the HP setter can show
			// stale damage; the Refresh at the end shows the final values and also covers the case
			// where HP is unchanged and its setter skips Refresh.
			MaxHP = Definition.hp;
			HP = MaxHP;
			baseDmg = Definition.dmg;
			baseAttackTime = Definition.attackTime;

			Refresh();
		}
	}

	public int DeckIndex { get; set; }
	/// <summary>
	/// A stun sets its factor to 0, which freezes the action countdown whatever the other two
	/// factors are.
	/// </summary>
	public float SpeedModifier { get { return bloodlustSpeedModifier * stunSpeedModifier * slowSpeedModifier; } }

	public int MaxHP { get; private set; }

	public int HP
	{
		get { return hp; }
		private set
		{
			// Acts only when the value differs, so setting the same HP refreshes nothing; any
			// change to 0 or below calls Die.
			if (hp != value)
			{
				hp = value;
				Refresh();

				if (hp <= 0)
				{
					Die();
				}
			}
		}
	}

	/// <summary>
	/// Damage is rounded and never below 1: base 3 with bloodlust 1.5 and crippled 0.5 gives 2.25,
	/// shown as 2; with crippled 0.1 it gives 0.3, which rounds to 0 and is raised to 1.
	/// </summary>
	public int Dmg { get { return Mathf.Max(1, Mathf.RoundToInt(baseDmg * bloodlustDmgMultiplier * crippledDmgMultiplier)); } }

	public float AttackTime { get { return baseAttackTime; } }

	public bool IsDead { get { return HP <= 0; } }

	public bool AimedAt
	{
		get { return aimedAt; }
		set
		{
			// Replays the matching animation from its start only when the value flips.
			if (aimedAt != value)
			{
				aimedAt = value;

				if (aimedAt)
				{
					anim.Play("AimedAt", -1, 0f);
				}
				else
				{
					anim.Play("InitHit", -1, 0f);
				}
			}
		}
	}

	#endregion

	#region Start / Init

	/// <summary>
	/// Runs from both Start and StartBattle and creates things only once; a minion spawned
	/// mid-battle gets StartBattle in the same call as its spawn, before Unity calls its Start, so
	/// the context and DOT manager must be made here.
	/// </summary>
	void Initialize()
	{
		if (!initialized)
		{
			initialized = true;

			context = new EnemyContext(this);
			// Replaces any DOTManager assigned in the inspector with one bound to this enemy.
			dotManager = new DOTManager(this);
		}
	}

	void Start()
	{
		Initialize();
	}

	public void OnSpawn()
	{
		// Clears marks another enemy's cast may have set and empties the action bar before the
		// spawn animation.
		IsBeingHealed = false;
		IsBeingCastBloodlustOn = false;

		actionBar.valueCurrent = 0;

		PlaySpawnedAnim();
	}

	#endregion


	#region Logic

	void Refresh()
	{
		cardImage.sprite = Definition.image;
		// A negative X scale mirrors the card image horizontally.
		cardImage.transform.localScale = Definition.flipImage ? new Vector3(-1f, 1, 1) : Vector3.one;

		hpText.text = "" + HP;
		dmgText.text = "" + Dmg;
	}

	#endregion

	#region Animations

	void PlaySpawnedAnim()
	{
		anim.Play("BattleEnemySpawned", -1, 0);
	}

	void PlayMeleeAttackAnim()
	{
		anim.Play("MeleeAttack", -1, 0);
	}

	void PlayCastSpellAnim()
	{
		anim.Play("CastSpell", -1, 0);
	}

	#endregion

	#region Decision making

	public void StartBattle()
	{
		Initialize();

		MakeNextDecision();
	}

	bool CrippledActive { get; set; }
	float CrippledRemainingSeconds { get; set; }

	public void ActivateCrippled(float dmgMultiplier, float duration, Sprite image)
	{
		// Ignored on a dead enemy. Reapplying overwrites the multiplier and restarts the timer
		// instead of stacking, and reuses the spot already held; with a negative spot index the
		// effect still applies but shows nothing.
		if (IsDead) return;

		crippledDmgMultiplier = dmgMultiplier;

		CrippledRemainingSeconds = duration;
		CrippledActive = true;

		if (crippledEffectIndex < 0)
		{
			crippledEffectIndex = effectManager.GetEffectSpot();
		}

		if (crippledEffectIndex >= 0)
		{
			effectManager.ShowEffectSpot(crippledEffectIndex);
			effectManager.SetEffectImage(image, crippledEffectIndex);
			effectManager.SetEffectSeconds(CrippledRemainingSeconds, crippledEffectIndex);
		}

		Refresh();
	}

	void DeactivateCrippled()
	{
		// Also works when already inactive: it releases a spot only if one is held, then restores
		// the neutral multiplier.
		if (crippledEffectIndex >= 0)
		{
			effectManager.HideEffectSpot(crippledEffectIndex);
			effectManager.ReturnEffectSpot(crippledEffectIndex);
			crippledEffectIndex = -1;
		}

		CrippledActive = false;
		CrippledRemainingSeconds = 0f;
		crippledDmgMultiplier = 1f;

		Refresh();
	}

	bool StunActive { get; set; }
	float StunRemainingSeconds { get; set; }

	public void ActivateStun(float duration, Sprite image, bool crit = false)
	{
		if (IsDead) return;

		if (crit)
		{
			CritMiniLabel.Show(transform.parent);
		}

		// A crit doubles the stun, so 1.5 s becomes 3 s.
		float durationMod = crit ? 2f * duration : duration;

		// Zero speed halts UpdatePerformAction's countdown until DeactivateStun restores 1.
		stunSpeedModifier = 0f;
		StunRemainingSeconds = durationMod;
		StunActive = true;

		if (stunEffectIndex < 0)
		{
			stunEffectIndex = effectManager.GetEffectSpot();
		}

		if (stunEffectIndex >= 0)
		{

			effectManager.ShowEffectSpot(stunEffectIndex);
			effectManager.SetEffectImage(image, stunEffectIndex);
			effectManager.SetEffectSeconds(StunRemainingSeconds, stunEffectIndex);
		}

		Refresh();
	}

	void DeactivateStun()
	{
		if (stunEffectIndex >= 0)
		{
			effectManager.HideEffectSpot(stunEffectIndex);
			effectManager.ReturnEffectSpot(stunEffectIndex);
			stunEffectIndex = -1;
		}

		StunActive = false;
		StunRemainingSeconds = 0f;
		stunSpeedModifier = 1f;

		Refresh();
	}

	bool SlowActive { get; set; }
	float SlowRemainingSeconds { get; set; }

	public void ActivateSlow(float speedMultiplier, float duration, Sprite image)
	{
		if (IsDead) return;

		// The multiplier scales countdown speed directly, so 0.5 makes the pending action take
		// twice as long.
		slowSpeedModifier = speedMultiplier;

		SlowRemainingSeconds = duration;
		SlowActive = true;

		if (slowEffectIndex < 0)
		{
			slowEffectIndex = effectManager.GetEffectSpot();
		}

		if (slowEffectIndex >= 0)
		{
			effectManager.ShowEffectSpot(slowEffectIndex);
			effectManager.SetEffectImage(image, slowEffectIndex);
			effectManager.SetEffectSeconds(SlowRemainingSeconds, slowEffectIndex);
		}

		Refresh();
	}

	void DeactivateSlow()
	{
		if (slowEffectIndex >= 0)
		{
			effectManager.HideEffectSpot(slowEffectIndex);
			effectManager.ReturnEffectSpot(slowEffectIndex);
			slowEffectIndex = -1;
		}

		SlowActive = false;
		SlowRemainingSeconds = 0f;
		slowSpeedModifier = 1f;

		Refresh();
	}

	public void ActivateNonstackableDOT(int dotID, int dmgPerTick, float tickDuration, float duration, Sprite image, bool healsPlayer, int healAmount, float critChance)
	{
		if (IsDead) return;

		// DOT bookkeeping and ticking live in DOTManager; this class only rejects dead targets.
		dotManager.ActivateNonstackableDOT(dotID, dmgPerTick, tickDuration, duration, image, healsPlayer, healAmount, critChance);
	}

	public void ActivateStackableDOT(int dmgPerTick, float tickDuration, float duration, Sprite image, bool healsPlayer, int healAmount, float critChance)
	{
		if (IsDead) return;

		dotManager.ActivateStackableDOT(dmgPerTick, tickDuration, duration, image, healsPlayer, healAmount, critChance);
	}

	void DeactivateAllDOTs()
	{
		dotManager.DeactivateAllDOTs();
	}

	public void GotHit(int amount, bool crit = false, bool showDmgInfo = true)
	{
		if (IsDead) return;

		anim.Play("GotHit", -1, 0);

		if (crit)
		{
			CritMiniLabel.Show(transform.parent);
		}

		// A crit doubles the hit, so 5 becomes 10.
		int amountMod = crit ? 2 * amount : amount;

		// A hit that would take HP to 0 or below shows only the HP that was left, e.g. 4 HP hit
		// for 10 shows -4, then sets HP to 0, which calls Die through the setter.
		if (HP > amountMod)
		{
			HP -= amountMod;

			// The label appears only for positive damage when requested; DespawnAllEnemies passes
			// false to kill silently.
			if (showDmgInfo && amountMod > 0)
			{
				InfoMiniLabel.Show("-" + amountMod, Color.red, transform.parent);
			}
		}
		else
		{
			if (showDmgInfo && amountMod > 0)
			{
				InfoMiniLabel.Show("-" + HP, Color.red, transform.parent);
			}

			HP = 0;
		}
	}

	public void GotHealed(int amount)
	{
		if (IsDead) return;

		// Capped at MaxHP: 8 of 10 healed by 5 gives 10.
		HP = Mathf.Min(HP + amount, MaxHP);
	}

	public bool BloodlustActive { get; private set; }

	public float BloodlustRemainingSeconds { get; private set; }

	/// <summary>
	/// Private, yet CastBloodlust calls it on adjacent enemies too; reapplying overwrites both
	/// multipliers and restarts the duration.
	/// </summary>
	void ActivateBloodlust(float dmgMultiplier, float speedMultiplier, int duration, Sprite image)
	{
		if (IsDead) return;

		bloodlustDmgMultiplier = dmgMultiplier;
		bloodlustSpeedModifier = speedMultiplier;

		BloodlustRemainingSeconds = duration;
		BloodlustActive = true;

		if (bloodlustEffectIndex < 0)
		{
			bloodlustEffectIndex = effectManager.GetEffectSpot();
		}

		if (bloodlustEffectIndex >= 0)
		{
			effectManager.ShowEffectSpot(bloodlustEffectIndex);
			effectManager.SetEffectImage(image, bloodlustEffectIndex);
			effectManager.SetEffectSeconds(BloodlustRemainingSeconds, bloodlustEffectIndex);
		}

		Refresh();
	}

	void DeactivateBloodlust()
	{
		if (bloodlustEffectIndex >= 0)
		{
			effectManager.HideEffectSpot(bloodlustEffectIndex);
			effectManager.ReturnEffectSpot(bloodlustEffectIndex);
			bloodlustEffectIndex = -1;
		}

		BloodlustActive = false;
		BloodlustRemainingSeconds = 0;
		bloodlustDmgMultiplier = 1f;
		bloodlustSpeedModifier = 1f;

		Refresh();
	}

	void Die()
	{
		anim.Play("Death", -1, 0);

		// Stops the pending action's countdown so it never completes.
		performActionEnabled = false;

		DeactivateBloodlust();
		DeactivateStun();
		DeactivateSlow();
		DeactivateAllDOTs();
		DeactivateCrippled();

		// The cast marked its adjacent allies when it began; since it will never finish, those
		// marks are cleared here.
		if (AmCastingBloodlust)
		{
			foreach (BattleEnemy enemy in context.adjacent4Enemies)
			{
				if (enemy != null)
				{
					enemy.IsBeingCastBloodlustOn = false;
				}
			}
		}

		// Stops listening for the heal target's death and clears its mark, since this cast will
		// never finish.
		if (AmCastingHeal && healingAlly != null)
		{
			healingAlly.IsBeingHealed = false;
			healingAlly.OnDeathEvent -= HealingTargetDied;
			healingAlly = null;
		}

		if (OnDeathEvent != null)
		{
			OnDeathEvent(this);
		}
	}

	/// <summary>
	/// Raises the late death event that EnemyDeck uses to free the slot and destroy the card;
	/// OnDeathEvent was raised earlier, when HP reached 0.
	/// </summary>
	void OnDeathAnimEnd()
	{
		if (OnDeathAnimDoneEvent != null)
		{
			OnDeathAnimDoneEvent(this);
		}
	}

	void PerformAction(float time, Action actionToPerform, Color actionBarColor)
	{
		// Tints the action bar to show which action is charging.
		actionBarAppearance.spriteBarColor = actionBarColor;

		this.actionToPerform = actionToPerform;
		// The time is jittered by ±5%, so a 2 s action takes between 1.9 and 2.1 s.
		timeToPerform = time * Random.Range(0.95f, 1.05f);
		remainingTimeToPerform = timeToPerform;
		performActionEnabled = true;
	}

	#endregion

	#region Update

	void Update()
	{
		// Every countdown here uses the battle clock's frame time rather than Unity's.
		float tpf = Services.BattleTime.tpf;

		// The action is advanced before the effects, so an effect expiring this frame still sets
		// this frame's countdown speed.
		UpdatePerformAction(tpf);
		UpdateBloodlust(tpf);
		UpdateStun(tpf);
		UpdateSlow(tpf);
		UpdateCrippled(tpf);
		UpdateDOT(tpf);
	}

	void UpdatePerformAction(float tpf)
	{
		if (performActionEnabled)
		{
			remainingTimeToPerform -= tpf * SpeedModifier;
			// Fill percentage: with 2 s total and 0.5 s left the bar shows 100 − 25 = 75.
			actionBar.valueCurrent = 100 - Mathf.RoundToInt(100f * remainingTimeToPerform / timeToPerform);

			if (remainingTimeToPerform <= 0)
			{
				remainingTimeToPerform = 0;
				performActionEnabled = false;
				actionBar.valueCurrent = 0;

				// The countdown is closed before the callback runs; the next decision follows only
				// while HP is above 0.
				if (actionToPerform != null)
				{
					actionToPerform();
				}

				if (HP > 0)
				{
					MakeNextDecision();
				}
			}
		}
	}

	void UpdateBloodlust(float tpf)
	{
		if (BloodlustActive)
		{
			// Effect timers run on plain battle time, not scaled by SpeedModifier, so a stun or
			// slow does not lengthen them; stun, slow and crippled count down the same way.
			BloodlustRemainingSeconds -= tpf;

			if (bloodlustEffectIndex >= 0)
			{
				effectManager.SetEffectSeconds(BloodlustRemainingSeconds, bloodlustEffectIndex);
			}


			if (BloodlustRemainingSeconds <= 0)
			{
				DeactivateBloodlust();
			}
		}
	}

	void UpdateStun(float tpf)
	{
		if (StunActive)
		{
			StunRemainingSeconds -= tpf;

			if (stunEffectIndex >= 0)
			{
				effectManager.SetEffectSeconds(StunRemainingSeconds, stunEffectIndex);
			}


			if (StunRemainingSeconds <= 0)
			{
				DeactivateStun();
			}
		}
	}

	void UpdateSlow(float tpf)
	{
		if (SlowActive)
		{
			SlowRemainingSeconds -= tpf;

			if (slowEffectIndex >= 0)
			{
				effectManager.SetEffectSeconds(SlowRemainingSeconds, slowEffectIndex);
			}


			if (SlowRemainingSeconds <= 0)
			{
				DeactivateSlow();
			}
		}
	}

	void UpdateCrippled(float tpf)
	{
		if (CrippledActive)
		{
			CrippledRemainingSeconds -= tpf;

			if (crippledEffectIndex >= 0)
			{
				effectManager.SetEffectSeconds(CrippledRemainingSeconds, crippledEffectIndex);
			}


			if (CrippledRemainingSeconds <= 0)
			{
				DeactivateCrippled();
			}
		}
	}

	void UpdateDOT(float tpf)
	{
		dotManager.UpdateDOT(tpf);
	}
	#endregion

	#region Behaviour

	void MakeNextDecision()
	{
		// The scanner fills the context first so the decision AI sees current allies, neighbours
		// and empty spots; action classes such as BloodlustAction then call one of the
		// DecisionAction methods.
		AIManager.ExecuteAI(AINameMap.EnemyScanner, context);
		AIManager.ExecuteAI(AINameMap.EnemyAI, context);
	}

	public void DecisionAction_Attack()
	{
		PerformAction(AttackTime, SendMeleeAttack, meleeColor);
	}

	void SendMeleeAttack()
	{
		PlayMeleeAttackAnim();

		// Damage is applied in HitMeleeAttack when the projectile lands, using Dmg at that moment,
		// so bloodlust or crippled changes during flight count.
		BattleManager.Instance.projectileManager.SendEnemyMeleeProjectile(transform.position, HitMeleeAttack);
	}

	/// <summary>
	/// customData carries the hit position as a Vector3.
	/// </summary>
	void HitMeleeAttack(object customData)
	{
		BattleManager.Instance.particleManager.GetMeleeHitParticles((Vector3)customData);
		Player.AdventureAvatar.Health -= Dmg;
	}

	public bool IsBeingHealed { get; set; }
	bool AmCastingHeal { get; set; }

	public void DecisionAction_Heal(BattleEnemy target)
	{
		// Marks the target and subscribes to its death so the cast can be cancelled if it dies
		// first.
		AmCastingHeal = true;

		healingAlly = target;
		healingAlly.IsBeingHealed = true;

		healingAlly.OnDeathEvent += HealingTargetDied;

		PerformAction(Definition.healTime, HealAlly, healColor);
	}

	/// <summary>
	/// Cancels the heal: unmarks and unsubscribes, stops the countdown and chooses a new action at
	/// once, since UpdatePerformAction does nothing for a stopped countdown.
	/// </summary>
	void HealingTargetDied(BattleEnemy ally)
	{
		AmCastingHeal = false;

		healingAlly.IsBeingHealed = false;
		healingAlly.OnDeathEvent -= HealingTargetDied;
		healingAlly = null;

		performActionEnabled = false;
		MakeNextDecision();
	}

	void HealAlly()
	{
		// After healing, the target is unmarked and unsubscribed, so its later death no longer
		// reaches this enemy.
		AmCastingHeal = false;

		PlayCastSpellAnim();

		BattleManager.Instance.particleManager.GetHealParticles(healingAlly.transform.position);

		healingAlly.GotHealed(Definition.healAmount);
		healingAlly.IsBeingHealed = false;
		healingAlly.OnDeathEvent -= HealingTargetDied;
		healingAlly = null;
	}

	public bool IsBeingCastBloodlustOn { get; set; }
	bool AmCastingBloodlust { get; set; }

	public void DecisionAction_Bloodlust()
	{
		// Marks the caster and its adjacent allies for the whole cast; CastBloodlust or Die clears
		// the marks.
		AmCastingBloodlust = true;

		IsBeingCastBloodlustOn = true;

		foreach (BattleEnemy enemy in context.adjacent4Enemies)
		{
			enemy.IsBeingCastBloodlustOn = true;
		}

		PerformAction(Definition.bloodlustCastTime, CastBloodlust, bloodlustColor);
	}

	public AudioClip bloodlustCastClip;

	void CastBloodlust()
	{
		AmCastingBloodlust = false;
		// Rescans first, since allies may have died or spawned during the cast, then buffs the
		// caster and each current 4-neighbour with the definition's values.
		AIManager.ExecuteAI(AINameMap.EnemyScanner, context);

		PlayCastSpellAnim();
		audio.PlayOneShot(bloodlustCastClip, 0.5f);

		IsBeingCastBloodlustOn = false;
		ActivateBloodlust(Definition.bloodlustDamageMultiplier, Definition.bloodlustSpeedMultiplier, Definition.bloodlustEffectDuration, Definition.bloodlustEffectImage);

		BattleManager.Instance.particleManager.GetBloodlustParticles(transform.position);

		foreach (BattleEnemy enemy in context.adjacent4Enemies)
		{
			enemy.IsBeingCastBloodlustOn = false;
			enemy.ActivateBloodlust(Definition.bloodlustDamageMultiplier, Definition.bloodlustSpeedMultiplier, Definition.bloodlustEffectDuration, Definition.bloodlustEffectImage);

			BattleManager.Instance.particleManager.GetBloodlustParticles(enemy.transform.position);
		}
	}

	public void DecisionAction_Fireball()
	{
		PerformAction(Definition.fireballCastTime, CastFireball, fireballColor);
	}

	void CastFireball()
	{
		PlayCastSpellAnim();

		BattleManager.Instance.projectileManager.SendEnemyFireballProjectile(transform.position, HitFireball);
	}

	void HitFireball(object customData)
	{
		BattleManager.Instance.particleManager.GetFireballHitParticles((Vector3)customData);
		// Fireball damage is a fixed definition value, not scaled by the bloodlust or crippled
		// multipliers.
		Player.AdventureAvatar.Health -= Definition.fireballDmg;
		BattleManager.Instance.cameraShaker.Shake_Big();
	}

	public void DecisionAction_SpawnMinions()
	{
		PerformAction(Definition.spawnCastTime, SpawnMinions, spawnMinionsColor);
	}

	void SpawnMinions()
	{
		// Rescans so the empty spots are current; each free 8-neighbour slot gets a minion,
		// SpawnEnemy returns null for a slot filled since, and each new minion starts its own
		// decision loop at once.
		AIManager.ExecuteAI(AINameMap.EnemyScanner, context);
		PlayCastSpellAnim();

		BattleManager.Instance.particleManager.GetSpawnMinionsSpawnerParticles(transform.position);

		foreach (int index in context.adjacent8EmptySpots)
		{
			BattleEnemy enemy = BattleManager.Instance.enemyDeck.SpawnEnemy(Definition.minionsDefinifion, index);

			if (enemy != null)
			{
				BattleManager.Instance.particleManager.GetSpawnMinionsMinionParticles(enemy.transform.position);

				enemy.StartBattle();
			}
		}
	}

	#endregion
}
