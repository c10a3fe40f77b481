/// <summary>
/// Ids of the AIs registered with AIManager.
/// </summary>
public static class AINameMap
{
	public const string EnemyScanner = "EnemyScanner";
	public const string EnemyAI = "EnemyAI";
	public const string ChestDealer = "ChestDealer";
}
