using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tap draws one of the action's luck outcomes, each equally likely.
/// </summary>
public class DrawLuckState : MonoBehaviour
{
	public GameObject panel;
	public AdventureDirector director;
	public Text descriptionText;

	EncounterResponseAction action;

	public void Show(EncounterResponseAction action)
	{
		this.action = action;
		descriptionText.text = action.description;
		panel.SetActive(true);
	}

	public void Hide()
	{
		panel.SetActive(false);
	}

	public void LuckTapped()
	{
		if (panel.activeSelf)
		{
			EncounterResponseAction outcome = action.luckOutcomes[ Random.Range(0, action.luckOutcomes.Length) ];
			director.LuckDrawn(outcome);
		}
	}
}
