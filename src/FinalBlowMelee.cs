/*
 * Gives full score when one melee hit would bring the hero's health to zero.
 */
using Apex.AI;

public class FinalBlowMelee : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.Enemy.Dmg >= Player.AdventureAvatar.Health ? score : 0;
	}
}
