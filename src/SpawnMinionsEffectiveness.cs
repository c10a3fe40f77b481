/*
 * Scores spawning minions by free neighbouring spots divided by five, through a curve; three free
 * spots evaluate it at 0.6.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class SpawnMinionsEffectiveness : ContextualScorerBase<EnemyContext>
{
	[ApexSerialization]
	AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public override float Score( EnemyContext context )
	{
		float ratio = context.adjacent8EmptySpots.Count / 5f;
		return score * curve.Evaluate(ratio);
	}
}
