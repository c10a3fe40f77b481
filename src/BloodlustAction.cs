/*
 * AI action that makes the context's enemy start casting bloodlust.
 */
using Apex.AI;

public class BloodlustAction : ActionBase<EnemyContext>
{
	public override void Execute(EnemyContext context)
  {
    context.Enemy.DecisionAction_Bloodlust();
  }
}
