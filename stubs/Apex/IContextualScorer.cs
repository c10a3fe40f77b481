// Stand-in for the utility-AI library's scorer of a context (Apex.AI.IContextualScorer).
namespace Apex.AI
{
	public interface IContextualScorer
	{
		float Score(IAIContext context);
	}
}
