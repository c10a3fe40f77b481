/*
 * AI action that starts a heal on the context's allyToHeal.
 */
using Apex.AI;

public class HealAction : ActionBase<EnemyContext>
{
	public override void Execute(EnemyContext context)
  {
    context.Enemy.DecisionAction_Heal(context.allyToHeal);
  }
}
