using UnityEngine;

/// <summary>
/// The chest booster section: shows whether every chest already holds half as many cards more
/// (Player.Profile.ChestBoosterBought), as it is whenever the shop page is shown.
/// </summary>
public class ShopChestBooster : MonoBehaviour
{
	public GameObject offerGO;
	public GameObject boughtGO;

	public void Init()
	{
		Refresh();
		ShopScreen shop = GetComponentInParent<ShopScreen>();
		shop.container.ItemSelectedEvent += index => { if (index == shop.containerIndex) Refresh(); };
	}

	void Refresh()
	{
		bool bought = Player.Profile.ChestBoosterBought;
		offerGO.SetActive(!bought);
		boughtGO.SetActive(bought);
	}
}
