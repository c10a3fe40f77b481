/*
 * Adds the configured score for an ally already being healed, and zero otherwise.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class IsBeingHealedPenalizer : OptionScorerBase<BattleEnemy>
{
	[ApexSerialization]
	public float score;

	public override float Score( IAIContext context, BattleEnemy ally )
	{
		return ally.IsBeingHealed ? score : 0f;
	}
}
