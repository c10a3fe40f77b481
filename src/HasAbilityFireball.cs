/*
 * Gives full score only if the enemy's definition has fireball.
 */
using Apex.AI;
using UnityEngine;

public class HasAbilityFireball : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.Enemy.Definition.hasAbilityFireball ? score : 0;
	}
}
