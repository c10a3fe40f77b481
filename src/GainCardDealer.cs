/*
 * A coroutine walks the avatar's hand and waits dealDelay before each card. It then creates that
 * card's UI and adds it to BattleManager's card holder.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Deals the avatar's hand into the battle's card holder.
/// </summary>
public class GainCardDealer : MonoBehaviour
{
	public GainCardUI cardUIPrefab;
	public float dealDelay = 0.2f;

	public IEnumerator DealCards()
	{
		foreach(GainCardDefinition card in Player.AdventureAvatar.GetCardsInHand())
		{
			yield return new WaitForSeconds(dealDelay);

			BattleManager.Instance.cardHolder.AddCard(card, CreateCardUI(card));
		}
	}

	GainCardUI CreateCardUI(GainCardDefinition card)
	{
		// The UI shows mana cost, image and the player's level for this card. The info, use and
		// progress controls are turned off for battle.
		GainCardUI cardUI = Instantiate(cardUIPrefab) as GainCardUI;

		cardUI.manaText.text = "" + card.manaCost;
		cardUI.image.sprite = card.image;
		cardUI.levelText.text = "等级 " + Player.Cards.GetCardLevel(card.id);

		cardUI.infoButton.gameObject.SetActive(false);
		cardUI.useButton.gameObject.SetActive(false);
		cardUI.progressBar.gameObject.SetActive(false);

		return cardUI;
	}
}
