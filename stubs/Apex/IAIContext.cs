// Stand-in for the utility-AI library's decision context (Apex.AI.IAIContext): whatever the scorers and actions read.
namespace Apex.AI
{
	public interface IAIContext { }
}
