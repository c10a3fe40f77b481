// Stand-in for the utility-AI library's qualifier (Apex.AI.Qualifier): the sum of its scorers, and the action it stands for.
using System.Collections.Generic;

namespace Apex.AI
{
	public class Qualifier
	{
		public List<IContextualScorer> scorers = new List<IContextualScorer>();
		public ActionBase action;

		public virtual float Score(IAIContext context)
		{
			float sum = 0f;
			foreach (IContextualScorer scorer in scorers) sum += scorer.Score(context);
			return sum;
		}
	}
}
