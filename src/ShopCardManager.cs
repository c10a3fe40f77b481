/*
 * Rolls, saves and shows the shop's daily card offers. Init must run first: it subscribes to the
 * buy panel and builds one Text row per offer slot. NewDayRefresh always rerolls, while
 * OldDayRefresh reuses the saved offers and rolls only when none are saved; both then redraw the
 * rows. The three arrays cardIds, prices and cardsLeft share a slot index, and that same index is
 * what the buy panel reports back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Saver = BrivaVia.Lantelin.Saver;
using BrivaVia.Lantelin;

/// <summary>
/// The day's card offers: distinct random gain cards, each with a gold price per card and a stock.
/// They are saved, so the same day keeps them. Each offer is a Text row made as a child object; a
/// tapped offer opens the buy panel.
/// </summary>
public class ShopCardManager : MonoBehaviour
{
	public BuyCardPanel buyCardPanel;

	[Header("Offers")]
	public int offersCount = 3;
	public int pricePerLevel = 20;
	public int stockMin = 10;
	public int stockMax = 40;

	private List<Text> offerTexts = new List<Text>();
	private int[] cardIds;
	private int[] prices;
	private int[] cardsLeft;

	public void Init()
	{
		buyCardPanel.CardsBoughtEvent += CardsBought;

		for (int i = 0; i < offersCount; i++)
		{
			GameObject row = new GameObject("Offer" + i);
			row.transform.SetParent(transform, false);
			offerTexts.Add(row.AddComponent<Text>());
		}
	}

	public void NewDayRefresh()
	{
		RollOffers();
		Save();
		RefreshOffers();
	}

	public void OldDayRefresh()
	{
		if (!Load())
		{
			RollOffers();
			Save();
		}
		RefreshOffers();
	}

	private void RollOffers()
	{
		List<GainCardDefinition> pool = new List<GainCardDefinition>(Player.Cards.gainCardsManager.gainCards);
		// When the pool holds fewer cards than offersCount, fewer offers are made and the extra
		// rows are hidden.
		int count = Mathf.Min(offersCount, pool.Count);
		cardIds = new int[count];
		prices = new int[count];
		cardsLeft = new int[count];

		for (int i = 0; i < count; i++)
		{
			int pick = Random.Range(0, pool.Count);
			cardIds[i] = pool[pick].id;
			// Removing the pick keeps the offers distinct.
			pool.RemoveAt(pick);

			// Higher levels cost more per card.
			prices[i] = pricePerLevel * Mathf.Max(1, Player.Cards.GetCardLevel(cardIds[i]));
			// The integer Random.Range excludes its maximum, hence the +1; with 10 and 40 the
			// stock is 10 to 40.
			cardsLeft[i] = Random.Range(stockMin, stockMax + 1);
		}
	}

	private void RefreshOffers()
	{
		for (int i = 0; i < offerTexts.Count; i++)
		{
			bool used = i < cardIds.Length;
			offerTexts[i].gameObject.SetActive(used);
			if (!used)
				continue;

			GainCardDefinition definition = Player.Cards.gainCardsManager.GetGainCardByID(cardIds[i]);
			offerTexts[i].text = cardsLeft[i] > 0
				? definition.name + " x" + Utils.GetFormatedAmount(cardsLeft[i]) + " " + Utils.GetFormatedAmount(prices[i]) + " 金币"
				: definition.name + " 已售罄";
		}
	}

	private int GetPrice1(int slot) { return prices[slot]; }
	/// <summary>
	/// The buy panel calls these delegates, so it reads its slot's current price and stock; a price
	/// of 40 with 12 cards left gives 480 for all.
	/// </summary>
	private int GetPriceAll(int slot) { return prices[slot] * cardsLeft[slot]; }
	private int GetCardsLeft(int slot) { return cardsLeft[slot]; }

	private void CardsBought(int slot, int amount)
	{
		// The stock is lowered and saved before the cards are granted, and then the row is
		// redrawn.
		cardsLeft[slot] -= amount;
		Save();
		Player.Cards.AddCardToCollection(cardIds[slot], amount, true);
		RefreshOffers();
	}

	#region UI Callbacks
	public void OfferTapped(int slot)
	{
		if (cardIds == null || slot < 0 || slot >= cardIds.Length || cardsLeft[slot] <= 0)
			return;

		buyCardPanel.Show(Player.Cards.gainCardsManager.GetGainCardByID(cardIds[slot]), slot, GetPrice1, GetPriceAll, GetCardsLeft);
	}
	#endregion

	private void Save()
	{
		// The count key doubles as the marker that Load checks for saved offers.
		Saver.Game.Save<int>(cardIds.Length, "Shop.Cards.Count");
		for (int i = 0; i < cardIds.Length; i++)
		{
			Saver.Game.Save<int>(cardIds[i], "Shop.Cards.Id" + i);
			Saver.Game.Save<int>(prices[i], "Shop.Cards.Price" + i);
			Saver.Game.Save<int>(cardsLeft[i], "Shop.Cards.Left" + i);
		}
	}

	private bool Load()
	{
		if (!Saver.Game.Exists("Shop.Cards.Count"))
			return false;

		int count = Saver.Game.Load<int>("Shop.Cards.Count");
		cardIds = new int[count];
		prices = new int[count];
		cardsLeft = new int[count];
		for (int i = 0; i < count; i++)
		{
			cardIds[i] = Saver.Game.Load<int>("Shop.Cards.Id" + i);
			prices[i] = Saver.Game.Load<int>("Shop.Cards.Price" + i);
			cardsLeft[i] = Saver.Game.Load<int>("Shop.Cards.Left" + i);
		}
		return true;
	}
}
