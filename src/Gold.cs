using Game = BrivaVia.Lantelin.Saver.Game;

namespace BrivaVia.Lantelin.Currency
{
	/// <summary>
	/// The player's gold, saved on every change.
	/// </summary>
	public static class Gold
	{
		const string Key = "Currency.Gold";

		public static int Amount
		{
			get { return Game.Load<int>(Key); }
			set { Game.Save<int>(value, Key); }
		}
	}
}
