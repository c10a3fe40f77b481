/*
 * Scores an ally by its health fraction through a curve, times the multiplier; 4 of 10 HP
 * evaluates the curve at 0.4.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class WoundedRatio : OptionScorerBase<BattleEnemy>
{
	[ApexSerialization]
	public float multiplier;
	[ApexSerialization]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public override float Score( IAIContext context, BattleEnemy ally )
	{
		float wound = (float)ally.HP / ally.MaxHP;

		return curve.Evaluate(wound) * multiplier;
	}
}
