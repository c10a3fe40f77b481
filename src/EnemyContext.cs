/*
 * Apex AI context for one battle enemy. It holds the acting enemy plus lists of nearby enemies,
 * empty spots and a heal target, all shared by scorers and actions.
 */
using System.Collections.Generic;
using Apex;
using Apex.AI;

public class EnemyContext : IAIContext {

    public List<BattleEnemy> enemies = new List<BattleEnemy>();

    public List<BattleEnemy> adjacent4Enemies;

    public List<BattleEnemy> adjacent8Enemies;

    public List<int> adjacent4EmptySpots;

    public List<int> adjacent8EmptySpots;

    public BattleEnemy allyToHeal;

    public float allyToHealScore;

    public EnemyContext (BattleEnemy enemy)
    {
        Enemy = enemy;
    }

    public BattleEnemy Enemy { get; private set; }
}
