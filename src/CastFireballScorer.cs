/*
 * Scores a fireball by its damage per second, but only when a random roll falls within the
 * fireball probability. For example, 3 damage over 1.5 s at speed 1 gives 2 × 100 = 200.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class CastFireballScorer : ContextualScorerBase<EnemyContext>
{
	[ApexSerialization]
	public float fireballDPSMultiplier = 100f;

	public override float Score( EnemyContext context )
	{
		if (Random.value <= context.Enemy.Definition.fireballProbability)
		{
			float dps = (float)context.Enemy.Definition.fireballDmg / context.Enemy.Definition.fireballCastTime * context.Enemy.SpeedModifier;
			return dps * fireballDPSMultiplier;
		}
		else
		{
			return 0;
		}
	}
}
