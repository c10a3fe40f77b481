/*
 * Drives the adventure scene as a sequence of UI states: dealing cards, drawing gain cards into
 * the hand, drawing an encounter card, showing its response, luck draws and battles. A fresh quest
 * deals cards and then asks for two gain cards. Returning from a won battle restores the hand and
 * continues with the stored after-battle action, while a lost battle ends the adventure as failed.
 * Each encounter card pays a random gold or gem reward, and its response action applies karma,
 * rewards, damage, curse, bless and card theft to the avatar. EncounterCardResolved either readies
 * the next encounter and advances the day or ends the adventure as won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using BrivaVia.Lantelin;

public class AdventureDirector : MonoBehaviour
{
	public DealCardsState dealCardsState;
	public ReadyToDrawEncounterState readyToDrawEnounterState;
	public CardShownState cardShownState;
	public DrawLuckState drawLuckState;
	public ReadyToDrawGainState readyToDrawGainState;
	public GainCardShownState gainCardShownState;
	
	/// <summary>
	/// The encounter card whose responses are being shown. After a battle it is restored from
	/// Player.Adventure, so follow-up actions still display against it.
	/// </summary>
	EncounterCardDefinition currentCard;
	
	int initGainCardsCount = 2;
	/// <summary>
	/// Set to initGainCardsCount at quest start and counted down once per gain card drawn.
	/// </summary>
	public int GainCardsToDraw {get;set;}
	/// <summary>
	/// An action queued to run once gain drawing finishes; it is cleared after it runs so it fires
	/// once.
	/// </summary>
	public EncounterResponseAction AfterGainAction { get; set; }
	
	IEnumerator Start()
	{
		if (Player.Adventure.ComingFromBattle)
		{
			if (Player.Adventure.BattleWon)
			{
				yield return StartCoroutine( dealCardsState.Show(true) );
				
				foreach (var card in Player.AdventureAvatar.GetCardsInHand())
				{
					// Refills the hand view from the cards the avatar still holds.
					gainCardShownState.hand.NoShowAddCard(card);
				}
				
				currentCard = Player.Adventure.CurrentEncounterCard;
				
				if (Player.Adventure.AfterBattleAction != null)
				{
					ShowResponseAction( Player.Adventure.AfterBattleAction );
				}
				else
				{
					EncounterCardResolved();
				}
			}
			else
			{
				AdventureManager.Instance.AdventureDone(false);
			}
		}
		else
		{
			StartQuest();
		}
	}
	
	#region StartQuest
	void StartQuest()
	{
		StartCoroutine( StartQuestCoroutine() );
	}
	
	IEnumerator StartQuestCoroutine()
	{
		// The argument is true when cards are not to be dealt. The flag is cleared afterwards, so
		// the next StartQuest passes true.
		yield return StartCoroutine( dealCardsState.Show( !Player.Adventure.DealCards ) );
		Player.Adventure.DealCards = false;
		
		gainCardShownState.Hide();
		cardShownState.Hide();
		
		GainCardsToDraw = initGainCardsCount;
		readyToDrawGainState.Show();
	}
	
	public void DrawEncounterCard()
	{
		AudioManager.Instance.PlayDrawCard();
		readyToDrawEnounterState.CardDrawn();
		
		currentCard = Player.Adventure.GetNextQuestCard();
		CardShownPanel.ShowInfoRequest info = CardShownPanel.ShowInfoRequest.Clean();
		
		// Random.value lies in 0..1, so about one draw in ten gives gems instead of gold. The gem
		// reward is scaled from a base of 1 by quest number.
		bool givingGold = UnityEngine.Random.value >= 0.1f; // 90% to give gold, 10% to give gems
		int reward = givingGold ? 
			Calculations.GetEncounterGoldRewardInQuest(currentCard.gainGoldAmount, Player.Adventure.QuestNumber)
			: Calculations.GetEncounterGemsRewardInQuest(1, Player.Adventure.QuestNumber);
		
		if (givingGold)
		{
			Player.AdventureAvatar.GoldCollected += reward;
			// The reward goes both into the avatar's tally for this run and directly into the
			// player's currency.
			Currency.Gold.Amount += reward;
			
			info.ShowGold = true;
			info.GoldAmount = reward;
			
			Analytics.CustomEvent("Gold.Source.Adventure", new Dictionary<string, object>()
		      {
				{"Amount", reward}
		      });
		}
		else
		{
			Player.AdventureAvatar.GemsCollected += reward;
			Currency.Gems.Amount += reward;
			
			info.ShowGems = true;
			info.GemsAmount = reward;
			
			Analytics.CustomEvent("Gems.Source.Adventure", new Dictionary<string, object>()
		      {
				{"Amount", reward}
		      });
		}
		
		cardShownState.Show(currentCard, currentCard.action, true, info);
		
		Player.Quests.CardEncountered( Player.Quests.SelectedQuest, currentCard );
	}
	#endregion
	
	public void ShowResponseAction( EncounterResponseAction action )
	{
		gainCardShownState.Hide();
		
		if ( action.affectsKarma )
		{
			Player.Karma.SetKarmaEvent(action.karmaValue);
		}
		
		// A luck action hands control to the luck-draw state, which reports back through LuckDrawn
		// with the resulting action. No rewards are applied here in that case.
		if ( action.luckDrawAction )
		{
			drawLuckState.Show(action);
		}
		else
		{
			// Stays null unless a card is unlocked, so by default the panel shows no reward info.
			CardShownPanel.ShowInfoRequest info = null;
			
			if (action.rewardAction)
			{
				if ( action.rewardGold )
				{
					int gold = Calculations.GetEncounterGoldRewardInQuest(action.goldAmount, Player.Adventure.QuestNumber);
					
					Player.AdventureAvatar.GoldCollected += gold;
					Currency.Gold.Amount += gold;
					
					Analytics.CustomEvent("Gold.Source.Adventure", new Dictionary<string, object>()
			          {
					    {"Amount", gold}
			          });
				}
				
				if ( action.rewardGems )
				{
					int gems = Calculations.GetEncounterGemsRewardInQuest(action.gemsAmount, Player.Adventure.QuestNumber);
					
					Player.AdventureAvatar.GemsCollected += gems;
					Currency.Gems.Amount += gems;
					
					Analytics.CustomEvent("Gems.Source.Adventure", new Dictionary<string, object>()
			          {
					    {"Amount", gems}
			          });
				}
				
				if ( action.rewardHeal )
				{
					int healAmount = Calculations.GetEncounterHealDmgInQuest(action.healAmount, Player.Adventure.QuestNumber);
					Player.AdventureAvatar.Health += healAmount;
				}

				if ( action.rewardDamage )
				{
					int damageAmount = Calculations.GetEncounterHealDmgInQuest(action.damageAmount, Player.Adventure.QuestNumber);
					Player.AdventureAvatar.Health -= damageAmount;
					// Death is checked immediately after damage, so the revive panel can open
					// while the response card is still being shown.
					Player.AdventureAvatar.ResolveDeath();
				}
				
				if ( action.rewardUnlockCard )
				{
					info = CardShownPanel.ShowInfoRequest.FromRewardAction(action);
					// Computed before UnlockCard, so it tells whether the card was still locked,
					// that is, whether this unlock is new.
					info.ShowCardUnlocked = Player.Quests.IsEncounterCardLockedInQuest( Player.Quests.SelectedQuest, action.cardToUnlock.id );
					Player.Quests.UnlockCard(Player.Quests.SelectedQuest, action.cardToUnlock);
				}
				
				if ( action.curse )
				{
					Player.AdventureAvatar.Cursed = true;
					
					int curseDamage = Calculations.GetEncounterHealDmgInQuest(action.curseDamage, Player.Adventure.QuestNumber);
					
					Player.AdventureAvatar.CurseDamage = curseDamage;
					// Curse damage is scaled by quest number, but duration is used as given.
					// Setting these replaces any curse already running.
					Player.AdventureAvatar.CurseDuration = action.curseDuration;
				}
				
				if ( action.bless )
				{
					Player.AdventureAvatar.Blessed = true;
					
					int blessHeal = Calculations.GetEncounterHealDmgInQuest(action.blessHeal, Player.Adventure.QuestNumber);
					
					Player.AdventureAvatar.BlessHeal = blessHeal;
					Player.AdventureAvatar.BlessDuration = action.blessDuration;
				}
				
				if ( action.stealCards )
				{
					// Each steal takes the last card from both the avatar's hand and the hand
					// view, but never the final card. With 3 cards and stealAmount 5, two cards
					// are removed.
					for (int i = 0; i < action.stealAmount; i++)
					{
						if ( Player.AdventureAvatar.GetCardsInHand().Count > 1)
						{
							Player.AdventureAvatar.RemoveLastGainCardFromHand();
							gainCardShownState.RemoveLastCardInHand();
						}
					}
				}
			}
			
			cardShownState.Show(currentCard, action, false, info);
		}
	}
	
	public void EncounterCardResolved()
	{
		cardShownState.Hide();
		gainCardShownState.Hide();
		
		// The day advances only when another encounter follows, and advancing it ticks curse and
		// bless on the avatar.
		if ( Player.Adventure.HasNextCard() )
		{
			readyToDrawEnounterState.Show();
			Player.Adventure.TriggerNextDay();
		}
		else
		{
			AdventureManager.Instance.AdventureDone(true);
		}
	}
	
	public void LuckDrawn( EncounterResponseAction luckResultAction )
	{
		drawLuckState.Hide();
		ShowResponseAction(luckResultAction);
	}
	#region Gain Card
	public void ShowReadyToDrawGain()
	{
		bool hasCardsToDraw = Player.AdventureAvatar.HasCardsInDeck();

		if ( hasCardsToDraw )
		{
			gainCardShownState.Hide();
			cardShownState.Hide();
			readyToDrawGainState.Show();
		}
		else
		{
			// The deck ran dry before the quota was met. The remaining draws are only logged, and
			// the flow continues as if drawing had finished.
			if (GainCardsToDraw > 0)
			{
				Debug.Log( "Undrawn cards: "+GainCardsToDraw );
			}
			if (AfterGainAction == null)
			{
				EncounterCardResolved();
			}
			else
			{
				ShowResponseAction(AfterGainAction);
				AfterGainAction = null;
			}
		}
	}
	
	public void DrawGainCard()
	{
		AudioManager.Instance.PlayDrawCard();
		
		readyToDrawGainState.CardDrawn();
		
		GainCardDefinition cardToGain;
		// An empty hand gets a damage-dealing card first, so the hand holds a card that deals
		// damage whenever the deck has one.
		if (Player.AdventureAvatar.GetCardsInHand().Count == 0)
		{
			cardToGain = Player.AdventureAvatar.DrawRandomDamageDealingGainCardFromDeck();
		}
		else
		{
			cardToGain = Player.AdventureAvatar.DrawRandomGainCardFromDeck();
		}
		
		Player.AdventureAvatar.PutGainCardIntoHand(cardToGain);
		
		gainCardShownState.Show(cardToGain);
		
		// Decremented after the card is shown; GainCardDrawn reads it to decide whether another
		// draw follows.
		GainCardsToDraw --;
	}
	
	public void GainCardDrawn()
	{
		// With the initial count of 2, the first call sees 1 and offers another draw, and the
		// second sees 0 and ends drawing.
		if (GainCardsToDraw > 0)
		{
			ShowReadyToDrawGain();
		}
		else
		{
			if (AfterGainAction == null)
			{
				EncounterCardResolved();
			}
			else
			{
				ShowResponseAction(AfterGainAction);
				AfterGainAction = null;
			}
		}
	}
	#endregion
	
	public void StartBattle()
	{
		AdventureManager.Instance.LoadBattle();
	}
}
