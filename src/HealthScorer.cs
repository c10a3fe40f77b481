/*
 * Scores by the enemy's remaining health fraction through a curve; 3 of 12 HP evaluates the curve
 * at 0.25.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class HealthScorer : ContextualScorerBase<EnemyContext>
{
	[ApexSerialization]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public override float Score( EnemyContext context )
	{
		float ratio = (float)context.Enemy.HP / context.Enemy.MaxHP;
		return score * curve.Evaluate(ratio);
	}
}
