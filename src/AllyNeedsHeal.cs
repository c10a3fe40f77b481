/*
 * Scales the ally's heal-need score by this scorer's weight, or gives zero while the ally is
 * already being healed.
 */
using UnityEngine;
using Apex.AI;

public class AllyNeedsHeal : ContextualScorerBase<EnemyContext>
{
	public override float Score( EnemyContext context )
	{
		return context.allyToHeal.IsBeingHealed ? 0 : context.allyToHealScore * score;
	}
}
