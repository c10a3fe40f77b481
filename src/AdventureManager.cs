using UnityEngine;

/// <summary>
/// Kept across scenes. Starts adventures from the main menu and moves between the adventure,
/// battle and main menu scenes.
/// </summary>
public class AdventureManager : MonoBehaviour
{
	public static AdventureManager Instance { get; private set; }

	public int startHealth = 20;

	/// <summary>
	/// Set by a won adventure; the main menu turns it into a chest.
	/// </summary>
	public bool ChestPending { get; set; }
	public int ChestQuestNumber { get; set; }

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The main menu's Play: starts an adventure on the selected quest.
	/// </summary>
	public void Play()
	{
		AdventureAvatar avatar = Player.AdventureAvatar;
		// MaxHealth first, because Health clamps to it.
		avatar.MaxHealth = startHealth;
		avatar.Health = startHealth;
		avatar.ResetGainCards();
		avatar.GoldCollected = 0;
		avatar.GemsCollected = 0;
		avatar.ClearCurse();
		avatar.ClearBless();

		Player.Stats.AdventuresEmbarked++;
		Player.Adventure.StartAdventure(Player.Quests.SelectedQuest);

		Fader.Instance.FadeIn(0.5f).LoadLevel("Adventure").FadeOut(0.5f);
	}

	public void LoadBattle()
	{
		Fader.Instance.FadeIn(1f).LoadLevel("Battle").FadeOut(0.3f);
	}

	/// <summary>
	/// A win opens the next quest and leaves a chest of this quest for the main menu.
	/// </summary>
	public void AdventureDone(bool won)
	{
		if (won)
		{
			Player.Quests.QuestWon(Player.Adventure.QuestNumber);
			ChestPending = true;
			ChestQuestNumber = Player.Adventure.QuestNumber;
		}

		Fader.Instance.FadeIn(1f).LoadLevel("MM").FadeOut(0.3f);
	}
}
