// Stand-in for the utility-AI library's option with its score (Apex.AI.ScoredOption).
namespace Apex.AI
{
	public struct ScoredOption<T>
	{
		public readonly T option;
		public readonly float score;

		public ScoredOption(T option, float score)
		{
			this.option = option;
			this.score = score;
		}
	}
}
