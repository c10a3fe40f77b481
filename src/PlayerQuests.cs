using System.Collections.Generic;
using UnityEngine;
using Game = BrivaVia.Lantelin.Saver.Game;

/// <summary>
/// Quest progress: the highest quest reached, and per quest the encounter cards met and unlocked,
/// saved on change.
/// </summary>
public class PlayerQuests : MonoBehaviour
{
	public QuestDefinition[] quests;

	/// <summary>
	/// Starts at 1; winning a quest opens the next one, up to the last quest.
	/// </summary>
	public int HighestQuestNumber
	{
		get { return Game.Exists("Quests.Highest") ? Game.Load<int>("Quests.Highest") : 1; }
		private set { Game.Save<int>(value, "Quests.Highest"); }
	}

	/// <summary>
	/// The quest that Play starts: the highest reached.
	/// </summary>
	public QuestDefinition SelectedQuest { get { return GetQuest(HighestQuestNumber); } }

	public QuestDefinition GetQuest(int questNumber)
	{
		foreach (var quest in quests)
		{
			if (quest.questNumber == questNumber)
			{
				return quest;
			}
		}
		return null;
	}

	public void QuestWon(int questNumber)
	{
		if (GetQuest(questNumber + 1) != null && questNumber + 1 > HighestQuestNumber)
		{
			HighestQuestNumber = questNumber + 1;
		}
	}

	#region Encounter cards
	public void CardEncountered(QuestDefinition quest, EncounterCardDefinition card)
	{
		AddId(quest, "Encountered", card.id);
	}

	public bool IsEncounterCardLockedInQuest(QuestDefinition quest, int cardId)
	{
		foreach (var card in quest.lockedCards)
		{
			if (card.id == cardId)
			{
				return !LoadIds(quest, "Unlocked").Contains(cardId);
			}
		}
		return false;
	}

	public void UnlockCard(QuestDefinition quest, EncounterCardDefinition card)
	{
		AddId(quest, "Unlocked", card.id);
	}

	List<int> LoadIds(QuestDefinition quest, string list)
	{
		string key = "Quest_" + quest.questNumber + "." + list;
		return Game.Exists(key) ? Game.Load<List<int>>(key) : new List<int>();
	}

	void AddId(QuestDefinition quest, string list, int id)
	{
		List<int> ids = LoadIds(quest, list);
		if (!ids.Contains(id))
		{
			ids.Add(id);
			Game.Save(ids, "Quest_" + quest.questNumber + "." + list);
		}
	}
	#endregion
}
