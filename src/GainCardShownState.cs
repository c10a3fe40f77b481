using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the drawn gain card large and puts it into the hand; a tap goes on.
/// </summary>
public class GainCardShownState : MonoBehaviour
{
	public GameObject panel;
	public AdventureDirector director;
	public GainCardHand hand;
	public Transform cardHolder;
	public Text nameText;

	GainCardPreview preview;

	public void Show(GainCardDefinition card)
	{
		DestroyPreview();
		
		preview = CardFactory.Instance.CreateGainCardPreview(cardHolder);
		preview.Definition = card;
		// Restored in DestroyPreview before the preview goes back to CardFactory.
		preview.toggle.interactable = false;
		nameText.text = card.name;
		
		hand.NoShowAddCard(card);
		
		panel.SetActive(true);
	}

	public void Hide()
	{
		DestroyPreview();
		panel.SetActive(false);
	}

	public void RemoveLastCardInHand()
	{
		hand.RemoveLastCard();
	}

	public void ContinueTapped()
	{
		if (panel.activeSelf)
		{
			director.GainCardDrawn();
		}
	}

	void DestroyPreview()
	{
		if (preview != null)
		{
			preview.toggle.interactable = true;
			CardFactory.Instance.DestroyGainCardPreview(preview);
			preview = null;
		}
	}
}
