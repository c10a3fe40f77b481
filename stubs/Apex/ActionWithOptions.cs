// Stand-in for the utility-AI library's action that weighs options (Apex.AI.ActionWithOptions).
using System.Collections.Generic;

namespace Apex.AI
{
	public abstract class ActionWithOptions<T> : ActionBase
	{
		public List<OptionScorerBase<T>> scorers = new List<OptionScorerBase<T>>();

		// Each option's score is the sum of all scorers; the buffer is cleared first.
		protected void GetAllScores(IAIContext context, IList<T> options, IList<ScoredOption<T>> scoredOptionsBuffer)
		{
			scoredOptionsBuffer.Clear();
			foreach (T option in options)
			{
				float sum = 0f;
				foreach (OptionScorerBase<T> scorer in scorers) sum += scorer.Score(context, option);
				scoredOptionsBuffer.Add(new ScoredOption<T>(option, sum));
			}
		}
	}
}
