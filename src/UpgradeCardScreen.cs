using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown after a card is upgraded: the card, its level and damage before and after. A tap closes
/// it.
/// </summary>
public class UpgradeCardScreen : MonoBehaviour
{
	public GameObject panel;
	public Transform cardHolder;
	public Text nameText;

	[Header("Properties")]
	public UpgradeCardScreenProperty levelProperty;
	public UpgradeCardScreenProperty damageProperty;

	[Header("Effect")]
	public ParticleSystem particles;
	public AudioSource sound;

	private GainCardPreview preview;

	/// <summary>
	/// Called after the level was raised, so the card's current level is the new one.
	/// </summary>
	public void Show(GainCardDefinition card)
	{
		OverPanels.EnableOverPanel(true);

		DestroyCardPreview();
		preview = CardFactory.Instance.CreateGainCardPreview(cardHolder);
		preview.Definition = card;
		preview.toggle.interactable = false;

		nameText.text = card.name;

		int level = Player.Cards.GetCardLevel(card.id);
		levelProperty.Show(true, level - 1, level);

		if (card.damages)
			damageProperty.Show(true, card.GetImpactDamage(level - 1), card.GetImpactDamage(level));
		else
			damageProperty.Hide();

		panel.SetActive(true);

		particles.Play();
		sound.Play();
	}

	public void Hide()
	{
		DestroyCardPreview();
		panel.SetActive(false);
		OverPanels.DisableOverPanel();
	}

	private void DestroyCardPreview()
	{
		if (preview != null)
		{
			preview.toggle.interactable = true;
			CardFactory.Instance.DestroyGainCardPreview(preview);
			preview = null;
		}
	}

	#region UI Callbacks
	public void ScreenTapped()
	{
		Hide();
	}
	#endregion
}
