/*
 * Rebuilds the grid of owned cards that are not in the deck. Refresh first hands every preview and
 * card back made earlier back to CardFactory. It then walks the gain card list in order: owned
 * cards outside the deck get a preview with a use button, unowned cards get a face-down back, and
 * deck cards are skipped without taking a position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCollectionView : MonoBehaviour
{
    public CardScreen cardScreen;
    public Transform[] cardPositions;

    /// <summary>
    /// Tracks the created objects so the next Refresh can destroy them through CardFactory before
    /// building new ones.
    /// </summary>
    private List<BackCard> cardBacks = new List<BackCard>();
    private List<GainCardPreview> previews = new List<GainCardPreview>();

    public void Refresh()
    {
        DestroyGainCardPreviews();
        CreateGainCardPreviews();
    }

    private void DestroyGainCardPreviews()
    {
        foreach (var preview in previews)
        {
            CardFactory.Instance.DestroyGainCardPreview(preview);
        }
        previews.Clear();

        foreach (var back in cardBacks)
        {
            CardFactory.Instance.DestroyCardBack(back);
        }
        cardBacks.Clear();
    }

    private void CreateGainCardPreviews()
    {
        // Advances only for cards that are shown, so deck cards leave no gaps; with A in the deck,
        // B owned and C unowned, B goes to position 0 and C to position 1. cardPositions needs at
        // least as many entries as there are shown cards.
        int positionId = 0;

        for (int i = 0; i < Player.Cards.gainCardsManager.gainCards.Length; i++)
        {
            int cardId = Player.Cards.gainCardsManager.gainCards[i].id;

            // in collection
            if (Player.Cards.CardsInCollection.ContainsKey(cardId))
            {
                // in deck
                if (Player.Cards.CardsInDeck.Contains(cardId))
                    continue;

                // not in deck
                GainCardPreview preview = CardFactory.Instance.CreateGainCardPreview(cardPositions[positionId]);
                preview.Definition = Player.Cards.gainCardsManager.GetGainCardByID(cardId);
                preview.CardScreen = cardScreen;
                preview.ShowUseButton = true;
                previews.Add(preview);

                positionId++;
            }
            // not in collection
            else
            {
                BackCard cardBack = CardFactory.Instance.CreateCardBackGain(cardPositions[positionId]);
                cardBacks.Add(cardBack);

                positionId++;
            }
        }
    }
}
