// Stand-in for the utility-AI library's composite action (Apex.AI.CompositeAction): runs its actions in order.
using System.Collections.Generic;

namespace Apex.AI
{
	public class CompositeAction : ActionBase
	{
		public List<ActionBase> actions = new List<ActionBase>();

		public override void Execute(IAIContext context)
		{
			foreach (ActionBase action in actions) action.Execute(context);
		}
	}
}
