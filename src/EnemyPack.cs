using UnityEngine;

/// <summary>
/// One entry per enemy holder of the 2x4 grid; empty entries leave the holder empty.
/// </summary>
[CreateAssetMenu]
public class EnemyPack : ScriptableObject
{
	public EnemyDefinition[] enemies = new EnemyDefinition[8];
}
