/*
 * Keeps one enemy slot per card holder, fills the slots from the adventure's enemy pack, and
 * answers the layout questions the enemy AI asks: which neighbours are alive, which nearby slots
 * are empty, and whether a slot is blocked. A slot is emptied only after its enemy's death
 * animation ends, so between death and removal it counts as dead but not as empty. It raises
 * AllEnemiesDeadEvent when no living enemy remains.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Script to attach the enemy deck in the battle scene.
/// </summary>
public class EnemyDeck : MonoBehaviour
{
	#region Arrays

	/// <summary>
	/// Slots 0–3 and 4–7 form two rows of four; this table lists edge neighbours, e.g. slot 1
	/// touches 0, 2 and 5, and the next table adds diagonals. The tables cover slots 0–7 and are
	/// indexed straight into enemies.
	/// </summary>
	int[][] adjacent4Enemies = new int[][]
	{
		new int[] { 1, 4 }, //0
		new int[] { 0, 2, 5 }, //1
		new int[] { 1, 3, 6 }, //2
		new int[] { 2, 7 }, //3
		new int[] { 0, 5 }, //4
		new int[] { 1, 4, 6 }, //5
		new int[] { 2, 5, 7 }, //6
		new int[] { 3, 6 } //7
	};

	int[][] adjacent8Enemies = new int[][]
	{
		new int[] { 1, 4, 5 }, //0
		new int[] { 0, 2, 4, 5, 6 }, //1
		new int[] { 1, 3, 5, 6, 7 }, //2
		new int[] { 2, 6, 7 }, //3
		new int[] { 0, 1, 5 }, //4
		new int[] { 0, 1, 2, 4, 6 }, //5
		new int[] { 1, 2, 3, 5, 7 }, //6
		new int[] { 2, 3, 6 }, //7
	};
	
	/// <summary>
	/// A slot in 0–3 is blocked while any of its listed slots in 4–7 is occupied; slots 4–7 are
	/// never blocked.
	/// </summary>
	int[][] blockingEnemies = new int[][]
	{
		new int[] { 4, 5 }, //0
		new int[] { 4, 5, 6 }, //1
		new int[] { 5, 6, 7 }, //2
		new int[] { 6, 7 }, //3
		new int[] {  }, //4
		new int[] {  }, //5
		new int[] {  }, //6
		new int[] {  } //7
	};

	#endregion
	
	#region Prefab

	public Transform[] cardHolders;
	public AudioSource cardSpawnAudio;
	public EnemyPack testPack;

	#endregion

	#region Private variables

	BattleEnemy[] enemies;

	#endregion

	#region Props
	public BattleEnemy[] Enemies { get { return enemies; } }
	#endregion

	#region Start

	void Start()
	{
		// One slot per card holder, all empty until spawned.
		enemies = new BattleEnemy[cardHolders.Length];
	}

	#endregion

	#region Deal methods

  public System.Collections.IEnumerator DealEnemies(float delay)
  {
    int pooper = 0;

    // Slots whose pack entry is null stay empty and cost no delay; each spawn waits the delay
    // first.
    while (pooper < cardHolders.Length)
    {
      EnemyDefinition enemy = Player.Adventure.EnemyPack.enemies[pooper];

      if (enemy != null)
      {
        yield return new WaitForSeconds(delay);
        SpawnEnemy(enemy, pooper);
        cardSpawnAudio.pitch = Random.Range(0.5f, 0.6f);
        cardSpawnAudio.Play();
      }

      pooper++;
    }
  }

  public BattleEnemy SpawnEnemy(EnemyDefinition definition, int index)
	{
		// An occupied slot, even one holding a dead enemy, makes the call return null, which
		// SpawnMinions relies on.
		if(enemies[index] == null)
		{
			BattleEnemy card = CardFactory.Instance.CreateBattleEnemy(cardHolders[index]);
			// Definition is set before OnSpawn so the card's stats and image are in place.
			card.Definition = definition;
			card.DeckIndex = index;
			card.OnSpawn();

			card.OnDeathAnimDoneEvent += BattleCardDied;

			enemies[index] = card;

			return card;
		}

		return null;
	}

	void BattleCardDied(BattleEnemy enemy)
	{
		// The slot is freed only here, after the death animation, then the card is destroyed and
		// the deck checked for a wipe.
		enemies[enemy.DeckIndex] = null;

		enemy.OnDeathAnimDoneEvent -= BattleCardDied;

		CardFactory.Instance.DestroyBattleEnemy(enemy);

		CheckForAllDead();
	}

	#endregion

	#region General methods

	public System.Action AllEnemiesDeadEvent;
	public void CheckForAllDead()
	{
		if(AreAllEnemiesDead() && AllEnemiesDeadEvent != null)
		{
			AllEnemiesDeadEvent();
		}
	}

	/// <summary>
	/// Dead enemies and empty slots both count as dead, so an empty deck returns true.
	/// </summary>
	bool AreAllEnemiesDead()
	{
		for(int e = 0; e < enemies.Length; e++)
		{
			if(enemies[e] != null && !enemies[e].IsDead)
			{
				return false;
			}
		}

		return true;
	}

	#endregion

	#region Battle

	public void StartBattle()
	{
		for(int e = 0; e < enemies.Length; e++)
		{
			if(enemies[e] != null)
			{
				enemies[e].StartBattle();
			}
		}
	}

	public void DespawnAllEnemies()
	{
		for(int e = 0; e < enemies.Length; e++)
		{
			if(enemies[e] != null)
			{
				// Hitting each enemy for its full HP, with no crit and no label, kills it through
				// the normal death path; enemies already dead ignore the hit.
				enemies[e].GotHit(enemies[e].HP, false, false);
			}
		}
	}

	public List<BattleEnemy> GetAdjacent4Enemies(int myIndex)
	{
		return GetAdjacentEnemies(adjacent4Enemies, myIndex);
	}

	public List<BattleEnemy> GetAdjacent8Enemies(int myIndex)
	{
		return GetAdjacentEnemies(adjacent8Enemies, myIndex);
	}
	
	List<BattleEnemy> GetAdjacentEnemies(int[][] adjacentMap, int myIndex)
	{
		List<BattleEnemy> adjacentEnemies = new List<BattleEnemy>();

		// Only living occupants are returned.
		foreach(int index in adjacentMap[myIndex])
		{
			if(Enemies[index] != null && !Enemies[index].IsDead)
			{
				adjacentEnemies.Add(Enemies[index]);
			}
		}

		return adjacentEnemies;
	}

	public List<int> GetAdjacent4EmptySpots(int myIndex)
	{
		return GetAdjacentEmptySpots(adjacent4Enemies, myIndex);
	}

	public List<int> GetAdjacent8EmptySpots(int myIndex)
	{
		return GetAdjacentEmptySpots(adjacent8Enemies, myIndex);
	}

	List<int> GetAdjacentEmptySpots(int[][] adjacentMap, int myIndex)
	{
		List<int> adjacentEmptySpots = new List<int>();

		foreach(int index in adjacentMap[myIndex])
		{
			// Only null slots count as empty, so a dead enemy still waiting for its animation
			// keeps its slot.
			if(Enemies[index] == null)
			{
				adjacentEmptySpots.Add(index);
			}
		}

		return adjacentEmptySpots;
	}
	
	public bool IsEnemyBlocked(int myIndex)
	{
		foreach(int index in blockingEnemies[myIndex])
		{
			// Any occupant blocks, dead or alive.
			if(Enemies[index] != null)
			{
				return true;
			}
		}

		return false;
	}
	#endregion
}
