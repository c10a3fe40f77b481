/*
 * Returns a random whole number from minOffset to maxOffset, both inclusive.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

public class RandomOffsetterScorer : ContextualScorerBase
{
	[ApexSerialization]
	public int minOffset;

	[ApexSerialization]
	public int maxOffset;

	public override float Score( IAIContext context )
	{
		// The int overload excludes its upper bound, hence the plus one.
		return Random.Range(minOffset, maxOffset + 1);
	}
}
