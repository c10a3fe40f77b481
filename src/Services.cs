using UnityEngine;

/// <summary>
/// Time per frame ("tpf") for the game and for battles; battle time stops while paused.
/// </summary>
public static class Services
{
	public static class GameTime
	{
		public static float tpf { get { return Time.deltaTime; } }
	}

	public static class BattleTime
	{
		public static bool Pause { get; set; }
		public static float tpf { get { return Pause ? 0f : Time.deltaTime; } }
	}
}
