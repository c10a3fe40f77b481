// Stand-in for the utility-AI library's scorer bases (Apex.AI.ContextualScorerBase and its typed form).
namespace Apex.AI
{
	public abstract class ContextualScorerBase : IContextualScorer
	{
		public float score;

		public abstract float Score(IAIContext context);
	}

	public abstract class ContextualScorerBase<T> : ContextualScorerBase where T : IAIContext
	{
		public override float Score(IAIContext context) { return Score((T)context); }

		public abstract float Score(T context);
	}
}
