using System.Collections;
using UnityEngine;

/// <summary>
/// Deals the enemy pack and the hand, then starts the battle.
/// </summary>
public class BattleInit : MonoBehaviour
{
	public float enemyDealDelay = 0.3f;

	public void Init()
	{
		StartCoroutine(InitBattle());
	}

	IEnumerator InitBattle()
	{
		// One frame lets every Start of the scene run first; EnemyDeck makes its slots there.
		yield return null;

		BattleManager battle = BattleManager.Instance;

		yield return StartCoroutine(battle.enemyDeck.DealEnemies(enemyDealDelay));
		yield return StartCoroutine(battle.dealer.DealCards());

		battle.StartBattle();
	}
}
