// Stand-in for the utility-AI library's scorer of one option (Apex.AI.OptionScorerBase).
namespace Apex.AI
{
	public abstract class OptionScorerBase<T>
	{
		public abstract float Score(IAIContext context, T option);
	}
}
