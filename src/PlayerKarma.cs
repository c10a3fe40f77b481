using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

public class PlayerKarma : MonoBehaviour
{
	public int Karma
	{
		get { return Game.Load<int>("Player.Karma"); }
		private set { Game.Save<int>(value, "Player.Karma"); }
	}

	/// <summary>
	/// Adds the value, which may be negative, to the saved karma.
	/// </summary>
	public void SetKarmaEvent(int value)
	{
		Karma += value;
	}
}
