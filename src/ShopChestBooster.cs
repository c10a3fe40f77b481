using UnityEngine;

/// <summary>
/// The chest booster section: shows whether every chest already holds half as many cards more
/// (Player.Profile.ChestBoosterBought).
/// </summary>
public class ShopChestBooster : MonoBehaviour
{
	public GameObject offerGO;
	public GameObject boughtGO;

	public void Init()
	{
		bool bought = Player.Profile.ChestBoosterBought;
		offerGO.SetActive(!bought);
		boughtGO.SetActive(bought);
	}
}
