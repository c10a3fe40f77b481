// Stand-in for the utility-AI library's all-or-nothing qualifier (Apex.AI.AllOrNothingQualifier): the sum of its
// scorers, or 0 as soon as one of them scores at or below the threshold.
using System.Collections.Generic;

namespace Apex.AI
{
	public class AllOrNothingQualifier : Qualifier
	{
		public float threshold;

		public override float Score(IAIContext context)
		{
			float sum = 0f;
			foreach (IContextualScorer scorer in scorers)
			{
				float score = scorer.Score(context);
				if (score <= threshold) return 0f;
				sum += score;
			}
			return sum;
		}
	}
}
