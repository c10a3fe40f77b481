/*
 * Refreshes an enemy's AI context with every occupied slot, dead enemies included, plus its living
 * 4- and 8-neighbours and the empty slots around it, all found from the enemy's deck index.
 */
using Apex.AI;

public class ScanForAllies : ActionBase<EnemyContext>
{
	public override void Execute(EnemyContext context)
  {
		// Cleared first so repeated scans do not duplicate entries.
		context.enemies.Clear();

		foreach(BattleEnemy enemy in BattleManager.Instance.enemyDeck.Enemies)
		{
			if(enemy != null)
			{
				context.enemies.Add(enemy);
			}
		}

    context.adjacent4Enemies = BattleManager.Instance.enemyDeck.GetAdjacent4Enemies(context.Enemy.DeckIndex);
    context.adjacent8Enemies = BattleManager.Instance.enemyDeck.GetAdjacent8Enemies(context.Enemy.DeckIndex);

    context.adjacent4EmptySpots = BattleManager.Instance.enemyDeck.GetAdjacent4EmptySpots(context.Enemy.DeckIndex);
    context.adjacent8EmptySpots = BattleManager.Instance.enemyDeck.GetAdjacent8EmptySpots(context.Enemy.DeckIndex);
  }
}
