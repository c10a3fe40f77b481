// Stand-in for the utility-AI library's selector (Apex.AI.Selector): the best qualifier's action runs, else the default action.
using System.Collections.Generic;

namespace Apex.AI
{
	public class Selector
	{
		public List<Qualifier> qualifiers = new List<Qualifier>();
		public ActionBase defaultAction;
		public float threshold;

		/// <summary>
		/// The highest qualifier above the threshold wins, ties keeping the first; with none, the default action.
		/// </summary>
		public ActionBase Select(IAIContext context)
		{
			ActionBase best = defaultAction;
			float bestScore = threshold;
			foreach (Qualifier qualifier in qualifiers)
			{
				float score = qualifier.Score(context);
				if (score > bestScore)
				{
					bestScore = score;
					best = qualifier.action;
				}
			}
			return best;
		}

		public void Execute(IAIContext context)
		{
			ActionBase action = Select(context);
			if (action != null) action.Execute(context);
		}
	}
}
