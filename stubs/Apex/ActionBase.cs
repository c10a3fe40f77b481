// Stand-in for the utility-AI library's action bases (Apex.AI.ActionBase and its typed form).
namespace Apex.AI
{
	public abstract class ActionBase
	{
		public abstract void Execute(IAIContext context);
	}

	public abstract class ActionBase<T> : ActionBase where T : IAIContext
	{
		public override void Execute(IAIContext context) { Execute((T)context); }

		public abstract void Execute(T context);
	}
}
