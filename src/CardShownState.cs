using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drawn card offers its action or its choices. A shown result goes on to its battle, to its
/// gain cards or to the next card.
/// </summary>
public class CardShownState : MonoBehaviour
{
	public GameObject panel;
	public AdventureDirector director;
	public CardShownPanel cardShownPanel;
	public Text actionText;
	public Text choicesText;
	public GameObject continueButton;

	EncounterCardDefinition card;
	EncounterResponseAction action;
	bool offering;

	bool HasChoices
	{
		get
		{
			return action.choices != null && action.choices.Length > 0;
		}
	}

	public void Show(EncounterCardDefinition card, EncounterResponseAction action, bool drawn, CardShownPanel.ShowInfoRequest info)
	{
		this.card = card;
		this.action = action;
		offering = drawn;
		
		// A result without extra info still shows what its action gave.
		cardShownPanel.Show(card, action, info ?? CardShownPanel.ShowInfoRequest.FromRewardAction(action));
		
		actionText.text = action.label;
		choicesText.text = "";
		if (drawn && HasChoices)
		{
			for (int i = 0; i < action.choices.Length; i++)
			{
				choicesText.text += (i > 0 ? "\n" : "") + i + ": " + action.choices[i].label;
			}
		}
		ShowOptions(drawn);
		continueButton.SetActive(!drawn);
		
		panel.SetActive(true);
	}

	public void Hide()
	{
		offering = false;
		cardShownPanel.Hide();
		panel.SetActive(false);
	}

	void ShowOptions(bool show)
	{
		actionText.gameObject.SetActive(show && !HasChoices);
		choicesText.gameObject.SetActive(show && HasChoices);
	}

	public void ActionTapped()
	{
		if (panel.activeSelf && offering && !HasChoices)
		{
			Choose(action);
		}
	}

	public void ChoiceTapped(int index)
	{
		if (panel.activeSelf && offering && HasChoices && index >= 0 && index < action.choices.Length)
		{
			Choose(action.choices[index]);
		}
	}

	/// <summary>
	/// The offer is taken once; a luck draw leaves the card shown without its options.
	/// </summary>
	void Choose(EncounterResponseAction chosen)
	{
		offering = false;
		ShowOptions(false);
		director.ShowResponseAction(chosen);
	}

	public void ContinueTapped()
	{
		if (!panel.activeSelf || !continueButton.activeSelf)
		{
			return;
		}
		
		if (action.battleAction)
		{
			Player.Adventure.EnemyPack = action.enemyPack;
			Player.Adventure.CurrentEncounterCard = card;
			Player.Adventure.AfterBattleAction = action.afterBattleAction;
			director.StartBattle();
		}
		else if (action.gainCardsAction)
		{
			director.GainCardsToDraw = action.gainCardsAmount;
			director.AfterGainAction = action.afterGainAction;
			director.ShowReadyToDrawGain();
		}
		else
		{
			director.EncounterCardResolved();
		}
	}
}
