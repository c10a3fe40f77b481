/*
 * Shows a purchase dialog for one shop slot's card, where the player spends gold to buy either one
 * copy or every copy left in that slot. Show stores the card definition, the slot number and three
 * callbacks for price and stock, and every later step queries those callbacks by slot, so Show
 * must run before Refresh or either buy handler. A successful buy takes the gold, raises
 * CardsBoughtEvent with the slot and the count so a listener can grant the cards, and then redraws
 * the panel. Refresh closes the panel once the slot's stock reaches zero.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using BrivaVia.Lantelin;
using UnityEngine.Analytics;

public class BuyCardPanel : MonoBehaviour
{
    public GameObject panel;

    public Image cardImage;
    public Text cardName;
    public Button buy1Button;
    public Button buy100Button;
    public Text buy1PriceText;
    public Text buy100TitleText;
    public Text buy100PriceText;
    public EnergyBar progress;
    public Text progressText;
    public Text cardsLeftText;

    /// <summary>
    /// Raised with the slot number and the number of cards bought; the panel only takes the gold,
    /// so granting the cards is left to the listener.
    /// </summary>
    public event Action<int, int> CardsBoughtEvent;

    private GainCardDefinition definition;
    private int slotNumber;

    /// <summary>
    /// Each callback is called with the slot number on every refresh, so prices and stock reflect
    /// whatever the CardsBoughtEvent listener changed.
    /// </summary>
    private Func<int, int> GetPrice1;
    private Func<int, int> GetPrice100;
    private Func<int, int> GetCardsLeft;

    public void Show(GainCardDefinition definition, int slotNumber, Func<int, int> GetPrice1, Func<int, int> GetPrice100, Func<int, int> GetCardsLeft)
    {
        OverPanels.EnableOverPanel(false);

        this.definition = definition;
        this.slotNumber = slotNumber;
        this.GetPrice1 = GetPrice1;
        this.GetPrice100 = GetPrice100;
        this.GetCardsLeft = GetCardsLeft;

        Refresh();
        panel.SetActive(true);
    }

    public void Hide()
    {
        OverPanels.DisableOverPanel();

        panel.SetActive(false);
    }

    private void Refresh()
    {
        // Checked before anything is drawn, so an empty slot closes the panel instead of showing
        // zero stock; this is how the panel closes itself after the last copies are bought.
        if (GetCardsLeft(slotNumber) <= 0)
        {
            Hide();
            return;
        }

        cardImage.sprite = definition.image;
        cardName.text = definition.name;
        buy1PriceText.text = Utils.GetFormatedAmount(GetPrice1(slotNumber));
        // The bulk option buys whatever remains, so its title shows the cards-left count rather
        // than a fixed 100.
        buy100TitleText.text = "买 " + Utils.GetFormatedAmount(GetCardsLeft(slotNumber)) + " 张卡牌";
        buy100PriceText.text = Utils.GetFormatedAmount(GetPrice100(slotNumber));
        cardsLeftText.text = "x" + Utils.GetFormatedAmount(GetCardsLeft(slotNumber));

        // A card the player does not own yet has no level data, so the bar falls back to a fixed
        // 0/1.
        if (Player.Cards.CardsInCollection.ContainsKey(definition.id))
        {
            progress.valueMin = 0;
            progress.valueMax = Player.Cards.GetCurrentCardLevelAmountMax(definition.id);
            progress.valueCurrent = Player.Cards.GetCurrentCardLevelAmountCurrent(definition.id);
            progressText.text = Player.Cards.GetCurrentCardLevelAmountCurrent(definition.id) + "/" + Player.Cards.GetCurrentCardLevelAmountMax(definition.id);
        }
        else
        {
            progress.valueMin = 0;
            progress.valueMax = 1;
            progress.valueCurrent = 0;
            progressText.text = "0/1";
        }

        // A button is disabled when gold is below its price; for example, a price of 500 with 499
        // gold disables it, and 500 gold enables it.
        buy1Button.interactable = GetPrice1(slotNumber) <= Currency.Gold.Amount;
        buy100Button.interactable = GetPrice100(slotNumber) <= Currency.Gold.Amount;
    }

    public void BuyTapped_1()
    {
        int priceToPay = GetPrice1(slotNumber);

        // Gold is checked again because the button state only reflects the balance at the last
        // Refresh.
        if (Currency.Gold.Amount >= priceToPay)
        {
            Currency.Gold.Amount -= priceToPay;
            if (CardsBoughtEvent != null)
                CardsBoughtEvent(slotNumber, 1);

            // Runs after the event so the listener's stock changes are shown; if the stock is now
            // zero, the panel hides.
            Refresh();

            Analytics.CustomEvent("Gold.Sink.ShopCard", new System.Collections.Generic.Dictionary<string, object> { { "Amount", priceToPay } });
        }

    }

    public void BuyTapped_100()
    {
        int priceToPay = GetPrice100(slotNumber);

        if (Currency.Gold.Amount >= priceToPay)
        {
            Currency.Gold.Amount -= priceToPay;
            // The count is read before the listener runs, so it is the whole stock left at the
            // moment of the tap.
            if (CardsBoughtEvent != null)
                CardsBoughtEvent(slotNumber, GetCardsLeft(slotNumber));

            Refresh();

            Analytics.CustomEvent("Gold.Sink.ShopCard", new System.Collections.Generic.Dictionary<string, object> { { "Amount", priceToPay } });
        }
    }
}
