/*
 * AI action that makes the context's enemy start charging a fireball.
 */
using Apex.AI;

public class CastFireballAction : ActionBase<EnemyContext>
{
	public override void Execute(EnemyContext context)
  {
    context.Enemy.DecisionAction_Fireball();
  }
}
