using System.Collections;
using UnityEngine;

/// <summary>
/// Shows its panel, then, unless instant, waits secondsPerCard for each card of the deck before the adventure goes on.
/// </summary>
public class DealCardsState : MonoBehaviour
{
	public GameObject panel;
	public float secondsPerCard = 0.1f;

	public IEnumerator Show(bool instant)
	{
		panel.SetActive(true);
		
		if (!instant)
		{
			for (int i = 0; i < Player.Cards.CardsInDeck.Count; i++)
			{
				yield return new WaitForSeconds(secondsPerCard);
			}
		}
	}
}
