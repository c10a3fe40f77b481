/*
 * Tracks damage-over-time effects on one battle enemy in fixed parallel arrays indexed by DOT ID.
 * The caller picks IDs below 10 for nonstackable effects, so reapplying one refreshes it, while
 * IDs 10 to 19 are handed out to stackable effects until none are left. Each DOT borrows a display
 * spot from the enemy's EffectManager. UpdateDOT, fed frame time, counts down, deals ticks and
 * releases finished DOTs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DOTManager {

	private const int MAX_DOT_COUNT = 20;
	private const int MAX_SELF_NONSTACKABLE_DOT_COUNT = 10;

	private BattleEnemy enemy;

	private bool[] DOTActive = new bool[MAX_DOT_COUNT];
	private float[] DOTRemainingSeconds = new float[MAX_DOT_COUNT];
	private int[] DOTDmgPerTick = new int[MAX_DOT_COUNT];
	private float[] DOTTickDuration = new float[MAX_DOT_COUNT];
	private float[] DOTNextTick = new float[MAX_DOT_COUNT];
	private bool[] DOTHealsPlayer = new bool[MAX_DOT_COUNT];
	private int[] DOTHealAmount = new int[MAX_DOT_COUNT];
	private float[] DOTCritChance = new float[MAX_DOT_COUNT];

	/// <summary>
	/// EffectManager spot shown for each DOT ID, or -1 when it holds none.
	/// </summary>
	private int[] dotEffectIndex = new int[MAX_DOT_COUNT];

	private List<int> dotIDs = new List<int>();

	/// <summary>
	/// Reused snapshot so DOTs can be deactivated while iterating without a new list each frame.
	/// </summary>
	private List<int> dotIDs_copy = new List<int>();

	public DOTManager(BattleEnemy enemy)
	{
		this.enemy = enemy;

		for(int i = 0; i < MAX_DOT_COUNT; i++)
		{
			dotEffectIndex[i] = -1;
		}
	}

	public void ActivateNonstackableDOT(int dotID, int dmgPerTick, float tickDuration, float duration, Sprite image, bool healsPlayer, int healAmount, float critChance)
	{
		// An out-of-range ID only logs a warning, and activation still goes ahead with that ID.
		if(dotID >= MAX_SELF_NONSTACKABLE_DOT_COUNT)
		{
			Debug.LogWarning("Nonstackable DOT ID is out of bounds. ID: " + dotID + ", MAX: " + (MAX_SELF_NONSTACKABLE_DOT_COUNT - 1));
		}

		ActivateDOT(dotID, dmgPerTick, tickDuration, duration, image, healsPlayer, healAmount, critChance);
	}

	public void ActivateStackableDOT(int dmgPerTick, float tickDuration, float duration, Sprite image, bool healsPlayer, int healAmount, float critChance)
	{
		int freeID = GetAvailableStackableDOTID();

		if(freeID >= 0)
		{
			ActivateDOT(freeID, dmgPerTick, tickDuration, duration, image, healsPlayer, healAmount, critChance);
		}
	}

	private int GetAvailableStackableDOTID()
	{
		// Returns the first unused stackable ID, or -1 when all ten are taken, in which case the
		// new DOT is dropped.
		for(int i = MAX_SELF_NONSTACKABLE_DOT_COUNT; i < MAX_DOT_COUNT; i++)
		{
			if(dotIDs.Contains(i) == false)
			{
				return i;
			}
		}

		return -1;
	}

	private void ActivateDOT(int dotID, int dmgPerTick, float tickDuration, float duration, Sprite image, bool healsPlayer, int healAmount, float critChance)
	{
		DOTDmgPerTick[dotID] = dmgPerTick;
		DOTTickDuration[dotID] = tickDuration;
		DOTRemainingSeconds[dotID] = duration;
		// The first tick comes one tick interval after activation: with duration 5 and tick 1, it
		// fires when 4 seconds remain.
		DOTNextTick[dotID] = DOTRemainingSeconds[dotID] - DOTTickDuration[dotID];
		DOTActive[dotID] = true;
		DOTHealsPlayer[dotID] = healsPlayer;
		DOTHealAmount[dotID] = healAmount;
		DOTCritChance[dotID] = critChance;

		// A refreshed DOT keeps its spot; a new one requests a spot, which may be -1 if none is
		// free, and then runs undisplayed.
		if(dotEffectIndex[dotID] < 0)
		{
			dotEffectIndex[dotID] = enemy.effectManager.GetEffectSpot();
		}

		if(dotEffectIndex[dotID] >= 0)
		{
			enemy.effectManager.ShowEffectSpot(dotEffectIndex[dotID]);
			enemy.effectManager.SetEffectImage(image, dotEffectIndex[dotID]);
			enemy.effectManager.SetEffectSeconds(DOTRemainingSeconds[dotID], dotEffectIndex[dotID]);
		}

		dotIDs.Remove(dotID);
		dotIDs.Add(dotID);
	}

	private void DeactivateDOT(int dotID)
	{
		if(dotEffectIndex[dotID] >= 0)
		{
			enemy.effectManager.HideEffectSpot(dotEffectIndex[dotID]);
			enemy.effectManager.ReturnEffectSpot(dotEffectIndex[dotID]);
			dotEffectIndex[dotID] = -1;
		}

		DOTActive[dotID] = false;
		DOTRemainingSeconds[dotID] = 0f;

		dotIDs.Remove(dotID);
	}

	public void DeactivateAllDOTs()
	{
		foreach(int id in new List<int>(dotIDs))
		{
			DeactivateDOT(id);
		}
	}

	public void UpdateDOT(float tpf)
	{
		dotIDs_copy.Clear();
		foreach(int dotID in dotIDs)
		{
			dotIDs_copy.Add(dotID);
		}

		foreach(int dotID in dotIDs_copy)
		{
			if(DOTActive[dotID])
			{
				DOTRemainingSeconds[dotID] -= tpf;
				
				// At most one tick fires per call, so passing several tick points catches up one
				// per later call.
				if(DOTRemainingSeconds[dotID] <= DOTNextTick[dotID])
				{
					bool didCrit = Random.value < DOTCritChance[dotID];
					
					enemy.GotHit(DOTDmgPerTick[dotID], didCrit, true);
					
					if(DOTHealsPlayer[dotID])
					{
						// A crit doubles the heal too: healAmount 3 gives 6.
						int healValue = didCrit ? 2 * DOTHealAmount[dotID] : DOTHealAmount[dotID];
						
						Player.AdventureAvatar.Health += healValue;
					}
					
					DOTNextTick[dotID] -= DOTTickDuration[dotID];
				}
				
				if(dotEffectIndex[dotID] >= 0)
				{
					enemy.effectManager.SetEffectSeconds(DOTRemainingSeconds[dotID], dotEffectIndex[dotID]);
				}
				
				if(DOTRemainingSeconds[dotID] <= 0f)
				{
					DeactivateDOT(dotID);
				}
			}
		}
	}
}
