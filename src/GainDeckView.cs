/*
 * Fills a fixed row of deck slots: position i shows the i-th deck card as a preview without a use
 * button, and positions past the deck size show a card back. Refresh destroys everything it built
 * before. The selection-mode methods only reach the previews from the latest Refresh, and card
 * backs are never put into selection mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class GainDeckView : MonoBehaviour
{
    public CardScreen cardScreen;
    public Transform[] cardPositions;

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
        for (int i = 0; i < cardPositions.Length; i++)
        {
            // in deck
            if (Player.Cards.CardsInDeck.Count > i)
            {
                
                GainCardPreview preview = CardFactory.Instance.CreateGainCardPreview(cardPositions[i]);
                preview.Definition = Player.Cards.gainCardsManager.GetGainCardByID(Player.Cards.CardsInDeck[i]);
                preview.CardScreen = cardScreen;
                preview.ShowUseButton = false;
                previews.Add(preview);
            }
            else
            {
                BackCard cardBack = CardFactory.Instance.CreateCardBackGain(cardPositions[i]);
                cardBacks.Add(cardBack);
            }
        }
    }

    public void EnableCardSelectionMode()
    {
        foreach (var preview in previews)
        {
            preview.EnableCardSelectionMode();
        }
    }

    public void DisableCardSelectionMode()
    {
        foreach (var preview in previews)
        {
            preview.DisableCardSelectionMode();
        }
    }
}
