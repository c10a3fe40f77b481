using UnityEngine;
using UnityEngine.UI;
using System;
using BrivaVia.Lantelin;

/// <summary>
/// A chest size sold for gems. A tap opens the chest panel, which takes the gems and opens it.
/// Noteworthy while the player has the gems for it.
/// </summary>
public class ShopChest : MonoBehaviour
{
	public ChestSizeDefinition size;
	public int gemsPrice;

	public ShopChestPanel chestPanel;
	public Text nameText;
	public Text priceText;

	public event Action NoteworthyEvent;
	public bool IsNoteworthy { get { return Currency.Gems.Amount >= gemsPrice; } }

	public void Init()
	{
		nameText.text = size.sizeName;
		priceText.text = Utils.GetFormatedAmount(gemsPrice);

		if (IsNoteworthy && NoteworthyEvent != null)
			NoteworthyEvent();
	}

	#region UI Callbacks
	public void ChestTapped()
	{
		chestPanel.Show(size, gemsPrice);
	}
	#endregion
}
