/*
 * AI action that makes the context's enemy start summoning minions.
 */
using Apex.AI;

public class SpawnMinionsAction : ActionBase<EnemyContext>
{
	public override void Execute(EnemyContext context)
  {
    context.Enemy.DecisionAction_SpawnMinions();
  }
}
