/*
 * Gives full score only if the enemy's definition can spawn minions.
 */
using Apex.AI;
using UnityEngine;

public class HasAbilitySpawnMinions : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.Enemy.Definition.hasAbilitySpawn ? score : 0;
	}
}
