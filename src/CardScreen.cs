/*
 * Coordinates the card page inside a paged ItemContainer, which holds the gain deck view, the
 * collection view and a selection view for putting a card into the deck. Views are rebuilt lazily.
 * Player card changes only mark them dirty, and they are refreshed when this page is, or becomes,
 * the selected container item. ShowCardSelection and HideCardSelection switch between collection
 * mode and selection mode, and SwapCard performs the deck exchange while a card is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardScreen : MonoBehaviour {

	public ItemContainer container;
	/// <summary>
	/// Index of this screen among the container's items; selection events for other indices are
	/// ignored.
	/// </summary>
	public int containerIndex;
	public ScrollRect scroller;
	public ToggleGroup group;
	public GainDeckView gainDeckView;
	public CardCollectionView cardCollectionView;
	public CardSelectionView cardSelectionView;

	public event Action CardScreenFocused;

	private GainCardDefinition selectedCardDefinition;

	private bool viewsAreDirty;

	private bool initialized = false;

	private void Initialize()
	{
		// On first focus the views are forced dirty, since nothing has been drawn yet; the
		// caller's following Refresh then only clears toggles.
		if(initialized == false)
		{
			initialized = true;

			viewsAreDirty = true;
			Refresh();
		}
	}

	private void Awake()
	{
		container.ItemSelectedEvent += ItemSelected;
	}
	
	private void Start()
	{
		Player.Cards.CardChangedEvent += PlayersCardChanged;
	}

	private void OnDestroy()
	{
		if(Player.Cards != null)
		{
			Player.Cards.CardChangedEvent -= PlayersCardChanged;
		}
	}
	
	private void PlayersCardChanged()
	{
		viewsAreDirty = true;

		// Only a visible page refreshes at once; otherwise the dirty flag defers the work until
		// the page is selected.
		if(container.currectlySelectedIndex == containerIndex)
		{
			Initialize();

			Refresh();
		}
	}
	
	private void ItemSelected(int index)
	{
		if(index == containerIndex)
		{
			Initialize();
			
			Refresh();

			if(CardScreenFocused != null)
			{
				CardScreenFocused();
			}
		}
	}

	private void Refresh()
	{
		if(viewsAreDirty)
		{
			gainDeckView.Refresh();
			cardCollectionView.Refresh();
		}

		viewsAreDirty = false;

	   	group.SetAllTogglesOff();
	}

	public void ShowCardSelection(GainCardDefinition definition)
	{
		selectedCardDefinition = definition;
		// Scroll to the top and lock scrolling while the selection view replaces the collection.
		scroller.verticalNormalizedPosition = 1f;
		scroller.enabled = false;

		cardSelectionView.gameObject.SetActive(true);
		cardSelectionView.Show(selectedCardDefinition);

		cardCollectionView.gameObject.SetActive(false);

		gainDeckView.EnableCardSelectionMode();
	}

	public void HideCardSelection()
	{
		selectedCardDefinition = null;
		scroller.enabled = true;

		cardSelectionView.Hide();
		cardSelectionView.gameObject.SetActive(false);

		cardCollectionView.gameObject.SetActive(true);

		gainDeckView.DisableCardSelectionMode();

		group.SetAllTogglesOff();
	}

	public void SwapCard(GainCardDefinition definition)
	{
		if(selectedCardDefinition != null && // Have selected card
		   Player.Cards.CardsInDeck.Contains(selectedCardDefinition.id) == false && // which is not already in the deck
		   Player.Cards.CardsInDeck.Contains(definition.id)) // and we want to put it in a place of a card which is in the deck
		{
			// Swaps the deck card given by definition with the selected card, then redraws both
			// views directly, because the swap changes both deck and collection.
			Player.Cards.SwapDeckCard(definition.id, selectedCardDefinition.id, true);
			
			gainDeckView.Refresh();
			cardCollectionView.Refresh();
			
			group.SetAllTogglesOff();
		}
	}
}
