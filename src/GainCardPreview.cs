/*
 * One gain card tile on the card screen. Tapping selects it through the screen's toggle group.
 * When selected, the tile shows an info or upgrade button and optionally a use button; otherwise
 * it shows a level progress bar colored by whether an upgrade is possible. In selection mode the
 * tile shakes, and selecting it swaps it with the card chosen on the CardScreen and then leaves
 * selection mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GainCardPreview : MonoBehaviour {

	public GainCardUI cardUI;
	public Toggle toggle;
	public Animation shakeAnimation;
	public ButtonTapped buttonTapped;

	private CardScreen cardScreen;
	private GainCardDefinition definition;

	public CardScreen CardScreen
	{
		get
		{
			return cardScreen;
		}
		
		set
		{
			cardScreen = value;
			// Joining the screen's toggle group keeps at most one card selected and lets
			// CardScreen clear them all.
			toggle.group = cardScreen.group;
		}
	}

	public GainCardDefinition Definition
	{
		get
		{
			return definition;
		}
		
		set
		{
			definition = value;
			RefreshUI();
		}
	}

	public bool ShowUseButton
	{
		get; set;
	}
	
	private bool SelectionMode
	{
		get; set;
	}

	private void RefreshUI()
	{
		cardUI.manaText.text = "" + Definition.manaCost;
		cardUI.image.sprite = Definition.image;
		cardUI.levelText.text = "等级 " + Player.Cards.GetCardLevel(Definition.id);

		RefreshToggle();
	}

	private void RefreshToggle()
	{
		if(toggle.isOn)
		{
			cardUI.infoButton.gameObject.SetActive(true);
			// The label reads upgrade when the card can be upgraded and info otherwise.
			cardUI.infoButtonText.text = Player.Cards.CanCardBeUpgraded(Definition.id) ? "升级" : "信息";
			cardUI.useButton.gameObject.SetActive(ShowUseButton);
			cardUI.progressBar.gameObject.SetActive(false);
		}
		else
		{
			cardUI.infoButton.gameObject.SetActive(false);
			cardUI.useButton.gameObject.SetActive(false);
			cardUI.progressBar.gameObject.SetActive(true);

			cardUI.progressBar.valueMin = 0;
			cardUI.progressBar.valueMax = Player.Cards.GetCurrentCardLevelAmountMax(Definition.id);


			cardUI.progressBar.valueCurrent = Player.Cards.GetCurrentCardLevelAmountCurrent(Definition.id);

			cardUI.progressText.text =  Player.Cards.GetCurrentCardLevelAmountCurrent(Definition.id) + "/" + Player.Cards.GetCurrentCardLevelAmountMax(Definition.id);

			if(Player.Cards.CanCardBeUpgraded(Definition.id))
			{
				cardUI.SetProgrerssBarColorUpgradable();
			}
			else
			{
				cardUI.SetProgrerssBarColorNormal();
			}
		}
	}

	public void EnableCardSelectionMode()
	{
		// A random start time keeps the tiles from shaking in step.
		shakeAnimation["CardShakeAnimation"].normalizedTime = Random.value;
		shakeAnimation.Play();

		SelectionMode = true;
	}

	public void DisableCardSelectionMode()
	{
		shakeAnimation.Stop();
		
		SelectionMode = false;
	}

	public void CardTapped(bool selected)
	{
		if(selected)
		{
			buttonTapped.TappedLight();
		}

		// Deselection calls also arrive here, so both checks are needed; a deselect only redraws
		// the tile.
		if(SelectionMode && selected)
		{
			this.CardScreen.SwapCard(Definition);
			this.CardScreen.HideCardSelection();
		}
		else
		{
			RefreshToggle();
		}
	}

	public void InfoTapped()
	{
		ImmortalUI.Instance.gainCardDescription.Show(Definition);
	}

	public void UseTapped()
	{
		this.CardScreen.ShowCardSelection(Definition);
	}
}
