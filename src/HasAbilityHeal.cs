/*
 * Gives full score only if the enemy's definition has heal.
 */
using Apex.AI;

public class HasAbilityHeal : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.Enemy.Definition.hasAbilityHeal ? score : 0;
	}
}
