/*
 * Shows a popup with a non-clickable preview of an encounter card and either its info text or a
 * placeholder when full info is not allowed; tapping the popup closes it and destroys the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class EncounterCardDescription : MonoBehaviour {

	public GameObject panel;
	public Text description;
	public Transform cardHolder;

	private EncounterCardPreview preview;

	public void Show(EncounterCardDefinition definition, bool showFullInfo)
	{
		CreateEncounterPreview();
		preview.Encountered = true;
		preview.Definition = definition;

		description.text = showFullInfo ? definition.infoDescription : "？？？尚未遭遇？？？";

		panel.SetActive(true);
	}

	private void Hide()
	{
		DestroyEncounterPreview();
		panel.SetActive(false);
	}

	private void CreateEncounterPreview()
	{
		DestroyEncounterPreview();
		preview = CardFactory.Instance.CreateEncounterCardPreview(cardHolder);
		// The preview's button stays disabled while it sits in the popup and is re-enabled before
		// the preview goes back to CardFactory.
		preview.GetComponent<Button>().enabled = false;
	}

	private void DestroyEncounterPreview()
	{
		if(preview != null)
		{
			preview.GetComponent<Button>().enabled = true;
			CardFactory.Instance.DestroyEncounterCardPreview(preview);
			preview = null;
		}
	}

	public void Tapped()
	{
		Hide();
	}
}
