using System.Collections.Generic;
using UnityEngine;
using AIM_RADIUS = GainCardDefinition.AIM_RADIUS;

/// <summary>
/// While enabled and the battle runs, a tap on an enemy slot plays the selected card there. Slots
/// 0–3 are the back row and 4–7 the front row, left to right.
/// </summary>
public class TouchDetector : MonoBehaviour
{
	const int COLUMNS = 4;

	public EnemyDescription enemyDescription;

	bool AcceptsTaps { get { return enabled && !Services.BattleTime.Pause; } }

	#region Tap handlers

	/// <summary>
	/// A card costing more than the current mana does nothing, and neither does a slot the card
	/// cannot aim at.
	/// </summary>
	public void SlotTapped(int slotIndex)
	{
		BattleManager battle = BattleManager.Instance;
		GainCardDefinition card = battle.cardHolder.Selected;

		if(!AcceptsTaps || card == null || !CanAimAt(card, slotIndex) || !battle.manaManager.CanSpend(card.manaCost))
		{
			return;
		}

		battle.manaManager.Spend(card.manaCost);

		int level = Player.Cards.GetCardLevel(card.id);
		List<int> slots = GetTargetSlots(card.impactRadius, slotIndex);
		Vector3 target = battle.enemyDeck.cardHolders[slotIndex].position;

		if(card.useProjectile)
		{
			battle.projectileManager.SendCardProjectile(card, target, hit => Impact(card, level, slots, (Vector3)hit));
		}
		else
		{
			Impact(card, level, slots, target);
		}
	}

	/// <summary>
	/// Opens the enemy browser on the enemy in that slot.
	/// </summary>
	public void EnemyInfoTapped(int slotIndex)
	{
		BattleEnemy[] enemies = BattleManager.Instance.enemyDeck.Enemies;

		if(AcceptsTaps && slotIndex >= 0 && slotIndex < enemies.Length && enemies[slotIndex] != null)
		{
			enemyDescription.Show(enemies[slotIndex].Definition);
		}
	}

	#endregion

	#region Aim

	/// <summary>
	/// LOCKED radii need a living enemy in the tapped slot; FREE ones may aim at any slot. A
	/// blockable card cannot aim at a blocked slot.
	/// </summary>
	bool CanAimAt(GainCardDefinition card, int slot)
	{
		EnemyDeck deck = BattleManager.Instance.enemyDeck;

		if(slot < 0 || slot >= deck.Enemies.Length)
		{
			return false;
		}

		BattleEnemy enemy = deck.Enemies[slot];
		// The LOCKED radii come first in the enum.
		bool locked = card.impactRadius <= AIM_RADIUS.ADJACENT_8_LOCKED;

		if(locked && (enemy == null || enemy.IsDead))
		{
			return false;
		}

		return !(card.canBeBlocked && deck.IsEnemyBlocked(slot));
	}

	/// <summary>
	/// The slots hit around the tapped one, clipped to the 2x4 grid. The adjacent shapes match
	/// EnemyDeck's neighbour tables; a shape that would leave the grid sideways is shifted back in.
	/// </summary>
	public static List<int> GetTargetSlots(AIM_RADIUS radius, int slot)
	{
		int row = slot / COLUMNS;
		int col = slot % COLUMNS;
		int otherRow = 1 - row;
		int side = col < COLUMNS - 1 ? col + 1 : col - 1;

		List<int> slots = new List<int>();

		switch(radius)
		{
			case AIM_RADIUS.SINGLE_TARGET_LOCKED:
			case AIM_RADIUS.SINGLE_TARGET_FREE:
				AddArea(slots, row, row, col, col);
				break;
			case AIM_RADIUS.THREE_IN_ROW_LOCKED:
				AddArea(slots, row, row, col - 1, col + 1);
				break;
			case AIM_RADIUS.ADJACENT_4_LOCKED:
			case AIM_RADIUS.ADJACENT_4_FREE:
				AddArea(slots, row, row, col - 1, col + 1);
				AddArea(slots, otherRow, otherRow, col, col);
				break;
			case AIM_RADIUS.ADJACENT_8_LOCKED:
				AddArea(slots, 0, 1, col - 1, col + 1);
				break;
			case AIM_RADIUS.TWO_BY_SIDE_FREE:
				AddArea(slots, row, row, Mathf.Min(col, side), Mathf.Max(col, side));
				break;
			case AIM_RADIUS.TWO_BY_SIDE_OR_UP_FREE:
				AddArea(slots, 0, 1, col, col);
				break;
			case AIM_RADIUS.SQUARE_FREE:
				AddArea(slots, 0, 1, Mathf.Min(col, side), Mathf.Max(col, side));
				break;
			case AIM_RADIUS.SQUARE6_FREE:
				int firstCol = Mathf.Clamp(col - 1, 0, COLUMNS - 3);
				AddArea(slots, 0, 1, firstCol, firstCol + 2);
				break;
		}

		return slots;
	}

	static void AddArea(List<int> slots, int rowFrom, int rowTo, int colFrom, int colTo)
	{
		for(int r = rowFrom; r <= rowTo; r++)
		{
			for(int c = Mathf.Max(colFrom, 0); c <= Mathf.Min(colTo, COLUMNS - 1); c++)
			{
				slots.Add(r * COLUMNS + c);
			}
		}
	}

	#endregion

	#region Impact

	/// <summary>
	/// Enemies are read from the slots on impact, so one that died in flight is skipped. The heal
	/// and the shake happen once per card.
	/// </summary>
	void Impact(GainCardDefinition card, int level, List<int> slots, Vector3 position)
	{
		BattleManager battle = BattleManager.Instance;

		foreach(int slot in slots)
		{
			BattleEnemy enemy = battle.enemyDeck.Enemies[slot];

			if(enemy != null && !enemy.IsDead)
			{
				HitEnemy(card, level, enemy);
			}
		}

		if(card.impactHealsPlayer)
		{
			Player.AdventureAvatar.Health += card.GetImpactPlayerHealAmount(level);
		}

		if(card.shakeBig)
		{
			battle.cameraShaker.Shake_Big();
		}
		else if(card.shakeSmall)
		{
			battle.cameraShaker.Shake_Small();
		}
		else if(card.shakeTiny)
		{
			battle.cameraShaker.Shake_Tiny();
		}

		if(card.impactParticlePrefab != null)
		{
			GameObject particles = Instantiate(card.impactParticlePrefab);
			particles.transform.position = position;
			Destroy(particles, 2f);
		}
	}

	/// <summary>
	/// One crit roll per enemy doubles its damage and stun. A killing hit ends the rest, since the
	/// enemy calls ignore the dead.
	/// </summary>
	void HitEnemy(GainCardDefinition card, int level, BattleEnemy enemy)
	{
		bool crit = Random.value < card.GetCritChance(level);

		if(card.damages)
		{
			enemy.GotHit(card.GetImpactDamage(level), crit);
		}

		if(card.stuns)
		{
			enemy.ActivateStun(card.GetStunDuration(level), card.GetStunImage(), crit);
		}

		if(card.slows)
		{
			enemy.ActivateSlow(card.GetSlowSpeedMultiplier(level), card.GetSlowDuration(level), card.GetSlowImage());
		}

		if(card.cripples)
		{
			enemy.ActivateCrippled(card.GetCrippleDmgMultiplier(level), card.GetCrippleDuration(level), card.GetCrippleImage());
		}

		if(card.dot)
		{
			int heal = card.dotHealsPlayer ? card.GetDOTPlayerHealAmount(level) : 0;

			if(card.selfStackable)
			{
				enemy.ActivateStackableDOT(card.GetDOTDmgPerTick(level), card.GetDOTTickDuration(level), card.GetDOTDuration(level), card.GetDOTImage(), card.dotHealsPlayer, heal, card.GetCritChance(level));
			}
			else
			{
				enemy.ActivateNonstackableDOT(card.nonSelfStackableDOT_ID, card.GetDOTDmgPerTick(level), card.GetDOTTickDuration(level), card.GetDOTDuration(level), card.GetDOTImage(), card.dotHealsPlayer, heal, card.GetCritChance(level));
			}
		}
	}

	#endregion
}
