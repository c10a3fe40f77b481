using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hand's cards in battle, laid out in a row; one is selected and raised. Played cards stay in
/// the hand: mana limits how often they are played.
/// </summary>
public class CardHolder : MonoBehaviour
{
	public float cardSpacing = 160f;
	public float selectedRaise = 40f;

	List<GainCardDefinition> cards = new List<GainCardDefinition>();
	List<GainCardUI> cardUIs = new List<GainCardUI>();
	int selectedIndex = -1;

	public GainCardDefinition Selected { get { return selectedIndex >= 0 ? cards[selectedIndex] : null; } }

	/// <summary>
	/// The first card dealt is selected.
	/// </summary>
	public void AddCard(GainCardDefinition card, GainCardUI cardUI)
	{
		cardUI.transform.SetParent(transform, false);

		cards.Add(card);
		cardUIs.Add(cardUI);

		if(selectedIndex < 0)
		{
			selectedIndex = 0;
		}

		RefreshLayout();
	}

	public void CardTapped(int index)
	{
		if(index >= 0 && index < cards.Count)
		{
			selectedIndex = index;

			RefreshLayout();
		}
	}

	void RefreshLayout()
	{
		for(int i = 0; i < cardUIs.Count; i++)
		{
			cardUIs[i].transform.localPosition = new Vector3(i * cardSpacing, i == selectedIndex ? selectedRaise : 0f, 0f);
		}
	}
}
