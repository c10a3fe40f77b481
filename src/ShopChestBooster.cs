using UnityEngine;
using UnityEngine.UI;
using BrivaVia.Lantelin;

/// <summary>
/// The chest booster offer: bought once for gems, it makes every chest hold half as many cards
/// more (Player.Profile.ChestBoosterBought).
/// </summary>
public class ShopChestBooster : MonoBehaviour
{
	public int gemsPrice = 500;

	public GameObject offerGO;
	public GameObject boughtGO;
	public Text priceText;

	public void Init()
	{
		Refresh();
	}

	private void Refresh()
	{
		bool bought = Player.Profile.ChestBoosterBought;
		offerGO.SetActive(!bought);
		boughtGO.SetActive(bought);
		priceText.text = Utils.GetFormatedAmount(gemsPrice);
	}

	#region UI Callbacks
	public void BuyTapped()
	{
		if (Player.Profile.ChestBoosterBought)
			return;

		if (Currency.Gems.Amount >= gemsPrice)
		{
			Currency.Gems.Amount -= gemsPrice;
			Player.Profile.ChestBoosterBought = true;
			Refresh();
		}
	}
	#endregion
}
