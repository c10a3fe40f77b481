/*
 * Shows a chest offer with its size name, image, card, gold and gem ranges, and a price in gems,
 * and lets the player pay to open it at once. Show stores the definition and price, and Refresh
 * draws them, colouring the price by whether it is affordable. OpenNowTapped checks the gems
 * again, charges them, closes the panel and opens a chest of that size for the player's highest
 * quest.
 */
using UnityEngine;
using UnityEngine.UI;
using BrivaVia.Lantelin;
using UnityEngine.Analytics;

public class ShopChestPanel : MonoBehaviour
{
    public GameObject panel;
    
    public Text questText;
    public Text chestName;
    public Image chestImage;
    public Text cardsInChestText;
    public Text goldInChestText;
    public Text gemsInChestText;
    public Text priceText;
    public Color priceEnoughColor;
    public Color priceNotEnoughColor;
    public Button openNowButton;

    public AudioSource currencyAudio;
    public AudioSource buyAudio;

    private ChestSizeDefinition definition;
    private int price;

    public void Show(ChestSizeDefinition chestSizeDefinition, int price)
    {
        OverPanels.EnableOverPanel(false);

        this.definition = chestSizeDefinition;
        this.price = price;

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
        questText.text = "任务 " + Player.Quests.HighestQuestNumber;
        chestName.text = definition.sizeName;
        chestImage.sprite = definition.image;

        // The booster scales only the card range, not gold or gems; 10-20 cards show as 15-30.
        // Mathf.RoundToInt rounds halves to even, so 3 × 1.5 = 4.5 shows as 4.
        float multiplier = Player.Profile.ChestBoosterBought ? 1.5f : 1f;

        cardsInChestText.text = "卡牌 " + Utils.GetFormatedAmount(Mathf.RoundToInt(definition.numberOfCardsMin * multiplier))
            + "-" + Utils.GetFormatedAmount(Mathf.RoundToInt(definition.numberOfCardsMax * multiplier));
        goldInChestText.text = Utils.GetFormatedAmount(definition.goldMin) + "-" + Utils.GetFormatedAmount(definition.goldMax);
        gemsInChestText.text = Utils.GetFormatedAmount(definition.gemsMin) + "-" + Utils.GetFormatedAmount(definition.gemsMax);
        priceText.text = Utils.GetFormatedAmount(price);
        priceText.color = Currency.Gems.Amount >= price ? priceEnoughColor : priceNotEnoughColor;
        openNowButton.interactable = Currency.Gems.Amount >= price;
    }

    public void OpenNowTapped()
    {
        // Checked again because the button state only reflects the balance at the last Refresh.
        if (Currency.Gems.Amount >= price)
        {
            Currency.Gems.Amount -= price;
            Hide();

            currencyAudio.Play();
            buyAudio.Play();

            // The definition's id selects the chest size to create.
            Chest chest = ChestFactory.Instance.CreateChest(definition.id, Player.Quests.HighestQuestNumber);
            chest.OpenChest();
            OverPanels.ChestRewardScreen.Show(chest);

            Analytics.CustomEvent("Gems.Sink.ShopChest", new System.Collections.Generic.Dictionary<string, object> { { "Amount", price } });
        }
    }
}
