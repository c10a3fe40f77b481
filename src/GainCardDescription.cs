/*
 * Popup for one gain card, showing a non-interactive preview, its name, description, upgrade price
 * and attribute details. The upgrade button is enabled only when the card can be upgraded. Tapping
 * it closes the popup. With enough gold it then spends the gold, raises the card level, logs an
 * analytics event and opens the upgrade screen; otherwise it sends the player to the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using BrivaVia.Lantelin;

public class GainCardDescription : MonoBehaviour {

	public GameObject panel;
	public Transform cardHolder;
	public Text nameText;
	public Text descriptionText;
	public Button upgradeButton;
	public Text upgradeButtonPriceText;
	public GainCardDescriptionAttributeManager attributeManager;

	private GainCardPreview preview;
	private GainCardDefinition currentDefinition;

	public void Show(GainCardDefinition definition)
	{
		currentDefinition = definition;

		DestroyCardPreview();

		preview = CardFactory.Instance.CreateGainCardPreview(cardHolder);
		preview.Definition = currentDefinition;
		// The toggle is locked while the preview is shown and unlocked before the preview goes
		// back to CardFactory.
		preview.toggle.interactable = false;

		nameText.text = currentDefinition.name;
		descriptionText.text = currentDefinition.description;

		int price = Player.Cards.GetPriceToUpgrade(currentDefinition.id);

		// A negative price means there is no further level, shown as MAX.
		upgradeButtonPriceText.text = price >= 0 ? "" + price : "MAX";

		if(Player.Cards.CanCardBeUpgraded(currentDefinition.id))
		{
			upgradeButton.interactable = true;
		}
		else
		{
			upgradeButton.interactable = false;
		}

		attributeManager.Refresh(currentDefinition, Player.Cards.GetCardLevel(currentDefinition.id), Player.Cards.CanCardBeUpgraded(currentDefinition.id));

		panel.SetActive(true);
	}

	public void Hide()
	{
		DestroyCardPreview();
		panel.SetActive(false);
	}

	private void DestroyCardPreview()
	{
		if(preview != null)
		{
			preview.toggle.interactable = true;
			CardFactory.Instance.DestroyGainCardPreview(preview);
			preview = null;
		}
	}

	public void UpgradeTapped()
	{
		Hide();

		// Hide runs first, but currentDefinition stays set, so it can still be read here.
		int distance = Player.Cards.GetPriceToUpgrade(currentDefinition.id);

		if(Currency.Gold.Amount >= distance)
		{
			Currency.Gold.Amount -= distance;

			Player.Cards.IncreaseCardLevel(currentDefinition.id, true);

			OverPanels.UpgradeCardScreen.Show(currentDefinition);

			string eventName = "Gold.Sink.LevelUpCard";
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			parameters.Add("Amount",distance);
			Analytics.CustomEvent(eventName, parameters);
		}
		else
		{
			
			MMManager.Instance.GoToShop();
		}
	}
}
