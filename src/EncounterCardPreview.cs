/*
 * Displays an encounter card's image and name, plus a question mark until the card has been
 * encountered. Tapping the card opens the shared description popup, which shows full info only for
 * encountered cards.
 */
using UnityEngine;
using UnityEngine.UI;

public class EncounterCardPreview : MonoBehaviour {

	public Image cardImage;
	public Text cardNameText;
	public GameObject questionMark;

	private EncounterCardDefinition definition;

	private bool encountered = false;

	public EncounterCardDefinition Definition {

		get
		{
			return definition;
		}
		set
		{
			definition = value;

			Refresh();
		}
	}

	public bool Encountered
	{
		get
		{
			return encountered;
		}

		set
		{
			if(encountered != value)
			{
				encountered = value;

				// Refresh reads Definition, so it is skipped until a definition has been set.
				if(Definition != null)
				{
					Refresh();
				}
			}
		}
	}

	private void Refresh()
	{
		cardImage.sprite = Definition.image;
		// imageOffset is a fraction of the image height: 0.1 with a 200-unit-high image moves it
		// up 20 units.
		cardImage.rectTransform.localPosition = new Vector3(0f, cardImage.rectTransform.sizeDelta.y * Definition.imageOffset, 0f);
		cardImage.rectTransform.localScale = Definition.flipImage ? new Vector3(-1f, 1f, 1f) : Vector3.one;

		cardNameText.text = Definition.name;

		if(Encountered)
		{
			questionMark.SetActive(false);
		}
		else
		{
			questionMark.SetActive(true);
		}
	}
	
	public void CardTapped()
	{
		ImmortalUI.EncounterCardDescription.Show(Definition, Encountered);
	}

}
