/*
 * Apex AI action telling the context's enemy to attack.
 */
using Apex;
using Apex.AI;
using Apex.Serialization;

public class AttackAction : ActionBase<EnemyContext>
{
    public override void Execute(EnemyContext context)
    {
        context.Enemy.DecisionAction_Attack();
    }
}
