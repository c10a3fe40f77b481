/*
 * Holds the hero's state for one adventure run: health clamped to its maximum with change events,
 * gold and gems gathered, a reward chest, timed curse and bless effects, and the deck and hand of
 * gain cards. Start waits one frame and then subscribes to the adventure's next-day event, so each
 * day ticks the curse first and then the bless. A curse tick that drops health to zero is handled
 * the same way as ResolveDeath. It offers a revive through the revive panel while encounter cards
 * remain, and otherwise ends the adventure as lost. ResetGainCards rebuilds the deck from the
 * player's saved card IDs, and each draw removes a card from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdventureAvatar : MonoBehaviour
{
	// Health
	public event Action<int,int> HealthChanged;
	int health;
	public int MaxHealth { get; set; }
	public int Health
	{
		get
		{
			return health;
		}
		set
		{
			// Every assignment is clamped to 0..MaxHealth, and the event fires only on a real
			// change. For example, with health 5 and MaxHealth 10, setting 14 stores 10 and raises
			// HealthChanged(5, 10); setting 10 again raises nothing.
			int newHealth = Mathf.Clamp( value, 0, MaxHealth );
			if (health != newHealth)
			{
				int oldHealth = health;
				health = newHealth;
				if (HealthChanged != null)
				{
					HealthChanged(oldHealth, health);
				}
			}
		}
	}
	public int ReviveHealth
	{
		get
		{
			// Integer division gives a quarter of the maximum, rounded down, so MaxHealth 10
			// revives at 2.
			return MaxHealth / 4;
		}
	}
	
	// Gold
	public int GoldCollected { get; set; }
	
	// Gems
	public int GemsCollected { get; set; }
	
	// Chest
	public Chest RewardChest { get; set; }
	
	// Curse
	public event Action<int,int> CurseChanged;
	public bool Cursed { get; set; }
	public int CurseDamage { get; set; }
	public int CurseDuration { get; set; }
	
	// Bless
	public event Action<int,int> BlessChanged;
	public bool Blessed { get; set; }
	public int BlessHeal { get; set; }
	public int BlessDuration { get; set; }
	
	
	// Cards
	List<GainCardDefinition> cardsInDeck = new List<GainCardDefinition>();
	List<GainCardDefinition> cardsInHand = new List<GainCardDefinition>();
	public void ResetGainCards()
	{
		// Both lists are cleared, so a new run starts with an empty hand and a fresh copy of the
		// saved deck.
		cardsInHand.Clear();
		cardsInDeck.Clear();
		
		foreach (var cardInDeckID in Player.Cards.CardsInDeck)
		{
			cardsInDeck.Add(Player.Cards.gainCardsManager.GetGainCardByID(cardInDeckID));
		}
	}
	public bool HasCardsInDeck()
	{
		return cardsInDeck.Count > 0;
	}
	public GainCardDefinition DrawRandomDamageDealingGainCardFromDeck()
	{
		// Rerolls until a damage-dealing card comes up and gives up after 1000 picks, keeping the
		// last card picked, so a deck with no such card still returns a card. The deck must not be
		// empty.
		int loopEscapeAttempt = 0;
		GainCardDefinition randomCard;
		do
		{
			int index = UnityEngine.Random.Range(0, cardsInDeck.Count);
			randomCard = cardsInDeck[index];
			loopEscapeAttempt++;
		}
		while ( randomCard.isDamageDealing == false && loopEscapeAttempt < 1000 );
		
		cardsInDeck.Remove(randomCard);
		
		return randomCard;
	}
	public GainCardDefinition DrawRandomGainCardFromDeck()
	{
		// The int overload of Random.Range excludes its upper bound, so every index is in range.
		// An empty deck yields index 0 and the lookup throws, so ShowReadyToDrawGain checks
		// HasCardsInDeck before offering a draw.
		int index = UnityEngine.Random.Range(0, cardsInDeck.Count);
		GainCardDefinition randomCard = cardsInDeck[index];
		
		cardsInDeck.Remove(randomCard);
		
		return randomCard;
	}
	public void PutGainCardIntoHand(GainCardDefinition card)
	{
		cardsInHand.Add(card);
	}
	public void RemoveLastGainCardFromHand()
	{
		// Drops the most recently added card; the hand must not be empty.
		cardsInHand.RemoveAt( cardsInHand.Count - 1 );
	}
	public List<GainCardDefinition> GetCardsInHand()
	{
		// Returns the live list rather than a copy, so callers see the hand itself.
		return cardsInHand;
	}
	
	
	
	
	
	
	
	IEnumerator Start()
	{
		// Waiting one frame makes the subscription happen after every Start of the first frame has
		// run.
		yield return 0;
		Player.Adventure.NextDayEvent += NextAdventureDay;
	}
	
	void NextAdventureDay()
	{
		ResolveCurse();
		ResolveBless();
	}
	
	void ResolveCurse()
	{
		if (Cursed)
		{
			if (CurseDuration > 0)
			{
				// A curse with duration 3 deals CurseDamage on three days and clears Cursed on the
				// third. The event still fires each day with the remaining count.
				CurseDuration--;
				Health -= CurseDamage;

				if (CurseDuration == 0)
				{
					Cursed = false;
				}
				
				if (Health <= 0)
				{
					if (Player.Adventure.HasNextCard())
					{
						// Already used revives
						int revivePrice = ( Player.Adventure.RevivedByGemsCount + 1 ) * Player.Adventure.GemsRevivePriceStep;
						// The ad option is offered only while no ad revive has been used in this
						// adventure.
						ImmortalUI.RevivePanel.Show( revivePrice, !Player.Adventure.RevivedWithAd, OnRevive, OnDie, 10 );
					}
					else
					{
						OnDie();
					}
				}
			}
			
			if (CurseChanged != null)
			{
				CurseChanged.Invoke(CurseDamage, CurseDuration);
			}
		}
	}
	
	void ResolveBless()
	{
		if (Blessed)
		{
			if (BlessDuration > 0)
			{
				BlessDuration--;
				Health += BlessHeal;

				if (BlessDuration == 0)
				{
					Blessed = false;
				}
			}
			
			if (BlessChanged != null)
			{
				BlessChanged.Invoke(BlessHeal, BlessDuration);
			}
		}
	}
	
	/// <summary>
	/// Damage outside the curse tick ends the same way: at zero health a revive is offered while
	/// encounter cards remain, else the adventure is lost.
	/// </summary>
	public void ResolveDeath()
	{
		if (Health <= 0)
		{
			if (Player.Adventure.HasNextCard())
			{
				int revivePrice = ( Player.Adventure.RevivedByGemsCount + 1 ) * Player.Adventure.GemsRevivePriceStep;
				ImmortalUI.RevivePanel.Show( revivePrice, !Player.Adventure.RevivedWithAd, OnRevive, OnDie, 10 );
			}
			else
			{
				OnDie();
			}
		}
	}
	
	void OnRevive(bool gemsUsed)
	{
		// A revive restores a quarter of max health and wipes both timed effects, so a lingering
		// curse cannot drop health again on the next day.
		Health = ReviveHealth;
		
		ClearCurse();
		ClearBless();

		if (gemsUsed)
		{
			Player.Adventure.RevivedByGemsCount += 1;
		}
		else
		{
			Player.Adventure.RevivedWithAd = true;
		}
	}
	
	void OnDie()
	{
		AdventureManager.Instance.AdventureDone(false);
	}
	
	public void ClearCurse()
	{
		// Zeroes all three curse values and notifies listeners so curse displays reset.
		Player.AdventureAvatar.Cursed = false;
		Player.AdventureAvatar.CurseDamage = 0;
		Player.AdventureAvatar.CurseDuration = 0;

		if (CurseChanged != null)
		{
			CurseChanged.Invoke(CurseDamage, CurseDuration);
		}
	}
	
	public void ClearBless()
	{
		Player.AdventureAvatar.Blessed = false;
		Player.AdventureAvatar.BlessHeal = 0;
		Player.AdventureAvatar.BlessDuration = 0;

		if (BlessChanged != null)
		{
			BlessChanged.Invoke(BlessHeal, BlessDuration);
		}
	}
}
