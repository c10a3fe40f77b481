/*
 * Shows one non-interactive preview of the card being placed while a selection is in progress, and
 * removes it on hide or cancel; cancelling also tells CardScreen to leave selection.
 */
using UnityEngine;

public class CardSelectionView : MonoBehaviour
{
    public Transform cardPosition;
    public CardScreen cardScreen;

    private GainCardPreview card;

    public void Show(GainCardDefinition definition)
    {
        DestroyCard();

        card = CardFactory.Instance.CreateGainCardPreview(cardPosition);
        card.Definition = definition;
        // Disabled so the preview only displays the card and cannot be toggled during selection.
        card.toggle.interactable = false;
    }

    public void Hide()
    {
        DestroyCard();
    }

    public void CancelTapped()
    {
        DestroyCard();
        cardScreen.HideCardSelection();
    }

    private void DestroyCard()
    {
        if (card != null)
        {
            // Undoes the change made in Show before the preview goes back to CardFactory, so it is
            // not handed back in a disabled state.
            card.toggle.interactable = true;
            CardFactory.Instance.DestroyGainCardPreview(card);
            card = null;
        }
    }
}
