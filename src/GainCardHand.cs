using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gain cards in the avatar's hand, in the order they were drawn.
/// </summary>
public class GainCardHand : MonoBehaviour
{
	public Transform cardsHolder;

	List<GainCardPreview> cards = new List<GainCardPreview>();

	public void NoShowAddCard(GainCardDefinition card)
	{
		GainCardPreview preview = CardFactory.Instance.CreateGainCardPreview(cardsHolder);
		preview.Definition = card;
		cards.Add(preview);
	}

	/// <summary>
	/// The hand must not be empty.
	/// </summary>
	public void RemoveLastCard()
	{
		GainCardPreview last = cards[cards.Count - 1];
		cards.RemoveAt(cards.Count - 1);
		CardFactory.Instance.DestroyGainCardPreview(last);
	}
}
