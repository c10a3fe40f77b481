using UnityEngine;

/// <summary>
/// The encounter deck waits for a tap to draw the next card.
/// </summary>
public class ReadyToDrawEncounterState : MonoBehaviour
{
	public GameObject panel;
	public AdventureDirector director;

	public void Show()
	{
		panel.SetActive(true);
	}

	public void CardDrawn()
	{
		panel.SetActive(false);
	}

	public void DeckTapped()
	{
		if (panel.activeSelf)
		{
			director.DrawEncounterCard();
		}
	}
}
