/*
 * Rates healing an ally by how much of its wound one heal covers. For example, healAmount 3 on a
 * 6-HP wound gives 0.5, which is fed through the curve and multiplied.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class HealWoundRatio : OptionScorerBase<BattleEnemy>
{
	[ApexSerialization]
	public float multiplier;
	[ApexSerialization]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public override float Score( IAIContext context, BattleEnemy ally )
	{
		int wound = ally.MaxHP - ally.HP;
		float ratio;
		
		if (wound == 0)
		{
			ratio = 100f; // Punish for full-health enemies to heal
		}
		else
		{
			// Casts the context to EnemyContext to read the healer's heal amount.
			ratio = (float)( ( (EnemyContext)context ).Enemy.Definition.healAmount ) / wound;
		}
		
		return multiplier * curve.Evaluate(ratio);
	}
}
