/*
 * Gives full score with the given probability, for example about one call in ten at 0.1.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class RandomHitScorer : Apex.AI.ContextualScorerBase
{
	[ApexSerialization]
	public float probability = 0.1f;

	public override float Score( IAIContext context )
	{
		return Random.value <= probability ? score : 0;
	}
}
