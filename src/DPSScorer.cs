/*
 * Scores by the enemy's damage per second, which is damage over attack time times the speed
 * modifier; 2 damage every 0.5 s at speed 1 scores 400.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class DPSScorer : ContextualScorerBase<EnemyContext>
{
	[ApexSerialization]
	public float dpsMultiplier = 100f;

	public override float Score( EnemyContext context )
	{
		float dps = (float)context.Enemy.Dmg / context.Enemy.AttackTime * context.Enemy.SpeedModifier;
		
		return dpsMultiplier*dps;
	}
}
