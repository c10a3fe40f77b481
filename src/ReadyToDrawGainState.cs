using UnityEngine;

/// <summary>
/// The avatar's deck waits for a tap to draw a gain card.
/// </summary>
public class ReadyToDrawGainState : MonoBehaviour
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
			director.DrawGainCard();
		}
	}
}
