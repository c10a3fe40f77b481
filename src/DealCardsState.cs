using System.Collections;
using UnityEngine;

/// <summary>
/// Lays out the avatar's deck on the table, one card after another unless instant.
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
