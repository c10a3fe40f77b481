using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State of the running adventure, kept on the Player across the adventure and battle scenes. Not
/// saved.
/// </summary>
public class Adventure : MonoBehaviour
{
	public int gemsRevivePriceStep = 10;

	Queue<EncounterCardDefinition> questCards = new Queue<EncounterCardDefinition>();

	public event Action NextDayEvent;

	public int QuestNumber { get; private set; }
	public EncounterCardDefinition CurrentEncounterCard { get; set; }

	public bool DealCards { get; set; }
	public bool ComingFromBattle { get; set; }
	public bool BattleWon { get; set; }
	public EncounterResponseAction AfterBattleAction { get; set; }
	public EnemyPack EnemyPack { get; set; }

	public bool RevivedWithAd { get; set; }
	public int RevivedByGemsCount { get; set; }
	/// <summary>
	/// The gem revive price grows by this much with each gem revive.
	/// </summary>
	public int GemsRevivePriceStep { get { return gemsRevivePriceStep; } }

	/// <summary>
	/// Fills the encounter deck with the quest's cards that are not locked, in quest order, and clears
	/// the rest of the state.
	/// </summary>
	public void StartAdventure(QuestDefinition quest)
	{
		QuestNumber = quest.questNumber;
		questCards.Clear();
		foreach (var card in quest.encounterCards)
		{
			if (!Player.Quests.IsEncounterCardLockedInQuest(quest, card.id))
			{
				questCards.Enqueue(card);
			}
		}
		CurrentEncounterCard = null;
		DealCards = true;
		ComingFromBattle = false;
		BattleWon = false;
		AfterBattleAction = null;
		EnemyPack = null;
		RevivedWithAd = false;
		RevivedByGemsCount = 0;
	}

	public bool HasNextCard()
	{
		return questCards.Count > 0;
	}

	public EncounterCardDefinition GetNextQuestCard()
	{
		CurrentEncounterCard = questCards.Dequeue();
		return CurrentEncounterCard;
	}

	public void TriggerNextDay()
	{
		if (NextDayEvent != null)
		{
			NextDayEvent();
		}
	}
}
