/*
 * Adds the configured score for a dead ally, and zero otherwise.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class IsDeadPenalizer : OptionScorerBase<BattleEnemy>
{
	[ApexSerialization]
	public float score;

	public override float Score( IAIContext context, BattleEnemy ally )
	{
		return ally.IsDead ? score : 0f;
	}
}
