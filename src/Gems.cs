using Game = BrivaVia.Lantelin.Saver.Game;

namespace BrivaVia.Lantelin.Currency
{
	/// <summary>
	/// The player's gems, saved on every change.
	/// </summary>
	public static class Gems
	{
		const string Key = "Currency.Gems";

		public static int Amount
		{
			get { return Game.Load<int>(Key); }
			set { Game.Save<int>(value, Key); }
		}
	}
}
