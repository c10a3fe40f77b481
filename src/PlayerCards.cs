using System;
using System.Collections.Generic;
using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// The player's deck and collection. Each collected card has a level, from 1 up to MaxLevel, and the
/// copies gathered toward its next level; an upgrade spends those copies. Loaded on first use, so the
/// data fields can be set after the component is added; a new player gets the starting deck.
/// </summary>
public class PlayerCards : MonoBehaviour
{
	public GainCardsManager gainCardsManager;
	public int[] startingDeck;

	/// <summary>
	/// Entry i: copies needed to go from level i+1 to level i+2.
	/// </summary>
	[Header("Levels")]
	public int[] copiesToUpgrade = { 2, 4, 10, 20, 50 };
	/// <summary>
	/// Entry i: gold to go from level i+1 to level i+2.
	/// </summary>
	public int[] upgradePrices = { 20, 50, 150, 400, 1000 };

	public event Action CardChangedEvent;

	List<int> cardsInDeck;
	Dictionary<int, int> cardsInCollection;
	Dictionary<int, int> cardLevels;

	public int MaxLevel { get { return copiesToUpgrade.Length + 1; } }

	/// <summary>
	/// Card ids in deck order.
	/// </summary>
	public List<int> CardsInDeck { get { Load(); return cardsInDeck; } }

	/// <summary>
	/// Card id to the copies gathered toward its next level.
	/// </summary>
	public Dictionary<int, int> CardsInCollection { get { Load(); return cardsInCollection; } }

	#region Levels
	/// <summary>
	/// 1 for a card not yet collected.
	/// </summary>
	public int GetCardLevel(int id)
	{
		Load();
		int level;
		return cardLevels.TryGetValue(id, out level) ? level : 1;
	}

	public int GetCurrentCardLevelAmountCurrent(int id)
	{
		int amount;
		return CardsInCollection.TryGetValue(id, out amount) ? amount : 0;
	}

	/// <summary>
	/// At MaxLevel the last table entry is kept.
	/// </summary>
	public int GetCurrentCardLevelAmountMax(int id)
	{
		return copiesToUpgrade[Mathf.Min(GetCardLevel(id), copiesToUpgrade.Length) - 1];
	}

	/// <summary>
	/// Enough copies and not at MaxLevel. Gold is checked by the caller.
	/// </summary>
	public bool CanCardBeUpgraded(int id)
	{
		return CardsInCollection.ContainsKey(id) && GetCardLevel(id) < MaxLevel
			&& GetCurrentCardLevelAmountCurrent(id) >= GetCurrentCardLevelAmountMax(id);
	}

	/// <summary>
	/// Gold for the next level; -1 at MaxLevel.
	/// </summary>
	public int GetPriceToUpgrade(int id)
	{
		int level = GetCardLevel(id);
		return level < MaxLevel ? upgradePrices[level - 1] : -1;
	}

	public void IncreaseCardLevel(int id, bool save)
	{
		if (!CanCardBeUpgraded(id))
		{
			return;
		}
		cardsInCollection[id] -= GetCurrentCardLevelAmountMax(id);
		cardLevels[id] = GetCardLevel(id) + 1;
		Changed(save);
	}
	#endregion

	public void AddCardToCollection(int id, int amount, bool save)
	{
		if (CardsInCollection.ContainsKey(id))
		{
			cardsInCollection[id] += amount;
		}
		else
		{
			cardsInCollection[id] = amount;
			cardLevels[id] = 1;
		}
		Changed(save);
	}

	/// <summary>
	/// Puts newId in deckId's place in the deck.
	/// </summary>
	public void SwapDeckCard(int deckId, int newId, bool save)
	{
		int index = CardsInDeck.IndexOf(deckId);
		if (index >= 0)
		{
			cardsInDeck[index] = newId;
			Changed(save);
		}
	}

	void Changed(bool save)
	{
		if (save)
		{
			Save();
		}
		if (CardChangedEvent != null)
		{
			CardChangedEvent();
		}
	}

	#region Save/Load
	public void Save()
	{
		Load();
		Game.Save(cardsInDeck, "Cards.Deck");
		Game.Save(cardsInCollection, "Cards.Collection");
		Game.Save(cardLevels, "Cards.Levels");
	}

	void Load()
	{
		if (cardsInDeck != null)
		{
			return;
		}
		if (Game.Exists("Cards.Deck"))
		{
			cardsInDeck = Game.Load<List<int>>("Cards.Deck");
			cardsInCollection = Game.Load<Dictionary<int, int>>("Cards.Collection");
			cardLevels = Game.Load<Dictionary<int, int>>("Cards.Levels");
		}
		else
		{
			cardsInDeck = new List<int>(startingDeck);
			cardsInCollection = new Dictionary<int, int>();
			cardLevels = new Dictionary<int, int>();
			foreach (int id in startingDeck)
			{
				cardsInCollection[id] = 1;
				cardLevels[id] = 1;
			}
			Save();
		}
	}
	#endregion
}
