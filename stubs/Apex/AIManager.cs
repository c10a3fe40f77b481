// Stand-in for the utility-AI library's registry of AIs (Apex.AI.AIManager): the host registers each AI's root selector by id.
using System.Collections.Generic;

namespace Apex.AI
{
	public static class AIManager
	{
		static readonly Dictionary<string, Selector> ais = new Dictionary<string, Selector>();

		public static void Register(string id, Selector root) { ais[id] = root; }

		public static void ExecuteAI(string id, IAIContext context)
		{
			ais[id].Execute(context);
		}
	}
}
