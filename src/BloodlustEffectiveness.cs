/*
 * Scores casting bloodlust by how many of the caster and its four adjacent allies would gain from
 * it, shaped by an editable curve.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class BloodlustEffectiveness : ContextualScorerBase<EnemyContext>
{
	[ApexSerialization]
	AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public override float Score( EnemyContext context )
	{
		int wouldAllyBenefitCount = 0;
		
		// The caster counts too: with the caster and two allies eligible, the ratio is 3 / 4 =
		// 0.75.
		if ( WouldAllyBenefitFromBloodlust(context.Enemy, context.Enemy.Definition.bloodlustCastTime) )
		{
			wouldAllyBenefitCount ++;
		}
		
		foreach (var ally in context.adjacent4Enemies)
		{
			if ( WouldAllyBenefitFromBloodlust(ally, context.Enemy.Definition.bloodlustCastTime) )
			{
				wouldAllyBenefitCount ++;
			}
		}
		
		float ratio = wouldAllyBenefitCount / 4f;
		
		return score * curve.Evaluate(ratio);
	}
	
	bool WouldAllyBenefitFromBloodlust(BattleEnemy ally, float timeToCastBloodlust)
	{
		if (ally.IsBeingCastBloodlustOn)
		{
			return false;
		}
		
		if (ally.BloodlustActive)
		{
			// An active bloodlust counts only if it would run out before a new cast finishes.
			return ally.BloodlustRemainingSeconds <= timeToCastBloodlust;
		}
		
		return true;
	}
}
