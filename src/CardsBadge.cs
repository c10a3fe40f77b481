/*
 * Shows a badge with the number of owned cards that can be upgraded, recounting on every
 * CardChangedEvent from Player.Cards and hiding the badge when the count is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardsBadge : MonoBehaviour
{
    public GameObject badgeGO;
    public Text badgeText;

    void Start()
    {
        Player.Cards.CardChangedEvent += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        // The null check avoids a null reference if Player.Cards no longer exists when this object
        // is destroyed.
        if(Player.Cards != null)
            Player.Cards.CardChangedEvent -= Refresh;
    }

    private void Refresh()
    {
        int cardsToUpgrade = GetUpgradableCards();
        badgeGO.SetActive(cardsToUpgrade > 0);
        badgeText.text = string.Empty + cardsToUpgrade;
    }

    private int GetUpgradableCards()
    {
        int upgradableCards = 0;

        foreach (var cardId in Player.Cards.CardsInCollection.Keys)
        {
            if (Player.Cards.CanCardBeUpgraded(cardId))
                upgradableCards++;
        }

        return upgradableCards;
    }
}
