/*
 * Scores every enemy in the context with the attached scorers and stores the highest-scoring one
 * as the heal target.
 */
using System.Collections.Generic;
using Apex.AI;

public class ScanForWoundedAlly : ActionWithOptions<BattleEnemy>
{
	public override void Execute(IAIContext context)
	{
		EnemyContext enemyContext = (EnemyContext)context;

		List<ScoredOption<BattleEnemy>> allEnemyScores = new List<ScoredOption<BattleEnemy>>();

		GetAllScores(context, enemyContext.enemies, allEnemyScores);

		BattleEnemy bestAlly = null;
		// Starting at -1 with a strict comparison keeps the first of tied scores, skips scores of
		// -1 or lower, and leaves a null target with score -1 when nothing qualifies.
		float bestAllyScore = -1;

		foreach(ScoredOption<BattleEnemy> score in allEnemyScores)
		{
			if(score.score > bestAllyScore)
			{
				bestAllyScore = score.score;
				bestAlly = score.option;
			}
		}

		enemyContext.allyToHeal = bestAlly;
		enemyContext.allyToHealScore = bestAllyScore;
	}
}
