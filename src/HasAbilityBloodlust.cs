/*
 * Gives full score only if the enemy's definition has bloodlust.
 */
using Apex.AI;

public class HasAbilityBloodlust : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.Enemy.Definition.hasAbilityBloodlust ? score : 0;
	}
}
