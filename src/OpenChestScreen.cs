/*
 * Displays a slot's chest details and asks what to do with it, in one of three modes: start
 * unlocking, unlocking in progress with a gem price to finish now, or locked because another chest
 * is unlocking. Each mode goes through Show, which stores the slot and the confirm and trash
 * callbacks; the buttons later pass that stored slot back through them. In the in-progress mode, a
 * coroutine updates the remaining time and price every second and closes the screen once the chest
 * stops unlocking. Trashing requires a finished video ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrivaVia.Lantelin;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class OpenChestScreen : MonoBehaviour
{
    public GameObject panel;
    public Image chestImage;
    public Text questText;
    public Text sizeText;
    public Text goldText;
    public Text gemsText;
    public Text cardsText;
    
    public GameObject startOpeningGO;
    public GameObject inOpeningProcessGO;
    public GameObject otherIsOpeningGO;

    public Text unlockTimeText;

    public Text unlockingTimeText;
    public Text openNowPriceUnlockingText;

    public Text openNowPriceLockedText;

    public GameObject trashInfoGO;
    public GameObject trashButtonGO;
    public Text trashInfoText;

    private ChestSlot currentSlot;
    /// <summary>
    /// Supplied by the caller on each Show. ChestSlotManager passes its start-unlock, pay-to-open
    /// or trash handlers here.
    /// </summary>
    private Action<ChestSlot> OnConfirmedAction;
    private Action<ChestSlot> OnTrashAction;
    /// <summary>
    /// Kept so that Hide can stop the countdown started in the in-progress mode.
    /// </summary>
    private IEnumerator refreshEachSecondCoroutine;

    public void ShowStartOpen(ChestSlot slot, Action<ChestSlot> onConfirmedAction, Action<ChestSlot> onTrashAction)
    {
        Show(slot, onConfirmedAction, onTrashAction);

        startOpeningGO.SetActive(true);
        inOpeningProcessGO.SetActive(false);
        otherIsOpeningGO.SetActive(false);
        unlockTimeText.text = slot.Chest.Size.hoursToOpen + "h";
    }

    public void ShowInOpeningProcess(ChestSlot slot, Action<ChestSlot> onConfirmedAction, Action<ChestSlot> onTrashAction)
    {
        Show(slot, onConfirmedAction, onTrashAction);

        startOpeningGO.SetActive(false);
        inOpeningProcessGO.SetActive(true);
        otherIsOpeningGO.SetActive(false);
        unlockingTimeText.text = Utils.GetFormattedTime(slot.Chest.GetSecondsToOpen);
        openNowPriceUnlockingText.text = "" + slot.Chest.GetGemsToOpenNow;

        refreshEachSecondCoroutine = RefreshEachSecond();
        StartCoroutine(refreshEachSecondCoroutine);
    }

    public void ShowOtherIsOpening(ChestSlot slot, Action<ChestSlot> onConfirmedAction, Action<ChestSlot> onTrashAction)
    {
        Show(slot, onConfirmedAction, onTrashAction);

        startOpeningGO.SetActive(false);
        inOpeningProcessGO.SetActive(false);
        otherIsOpeningGO.SetActive(true);
        openNowPriceLockedText.text = "" + slot.Chest.GetGemsToOpenNow;
    }

    void Show(ChestSlot slot, Action<ChestSlot> onConfirmedAction, Action<ChestSlot> onTrashAction)
    {
        OverPanels.EnableOverPanel(false);

        currentSlot = slot;
        OnConfirmedAction = onConfirmedAction;
        OnTrashAction = onTrashAction;

        chestImage.sprite = slot.Chest.Size.image;
        questText.text = "任务 " + slot.Chest.Questicity.questNumber;
        sizeText.text = slot.Chest.Size.sizeName;
        goldText.text = Utils.GetFormatedAmount(slot.Chest.Size.goldMin) + "-" + Utils.GetFormatedAmount(slot.Chest.Size.goldMax);
        gemsText.text = Utils.GetFormatedAmount(slot.Chest.Size.gemsMin) + "-" + Utils.GetFormatedAmount(slot.Chest.Size.gemsMax);
        // The card range is shown with the booster factor applied and rounded. For example, a 3-5
        // range becomes 4-8, since Mathf.RoundToInt sends halfway values to the even integer.
        float booster = Player.Profile.ChestBoosterBought ? 1.5f : 1f;
        cardsText.text = "卡牌 " + Utils.GetFormatedAmount(Mathf.RoundToInt(slot.Chest.Size.numberOfCardsMin * booster)) + "-" +
                                                Utils.GetFormatedAmount(Mathf.RoundToInt(slot.Chest.Size.numberOfCardsMax * booster));

        panel.SetActive(true);
    }

    IEnumerator RefreshEachSecond()
    {
        // The first update waits one second, since ShowInOpeningProcess already filled the texts.
        yield return new WaitForSeconds(1);
        while (currentSlot.Chest != null && currentSlot.Chest.IsOpening && !currentSlot.Chest.IsOpen)
        {
            unlockingTimeText.text = Utils.GetFormattedTime(currentSlot.Chest.GetSecondsToOpen);
            openNowPriceUnlockingText.text = "" + currentSlot.Chest.GetGemsToOpenNow;
            yield return new WaitForSeconds(1);
        }
        // Reached when the slot has been emptied or the chest is no longer unlocking, so the
        // screen closes itself.
        Hide();
    }

    public void Hide()
    {
        if (refreshEachSecondCoroutine != null)
        {
            StopCoroutine(refreshEachSecondCoroutine);
            refreshEachSecondCoroutine = null;
        }
        panel.SetActive(false);
        OverPanels.DisableOverPanel();
    }

    #region UI Callbacks
    /// <summary>
    /// Hides first, which stops the countdown and closes the screen, before the callback runs. For
    /// a paid open, that callback shows the reward screen.
    /// </summary>
    public void ConfirmationTapped()
    {
        Hide();

        if (OnConfirmedAction != null)
        {
            OnConfirmedAction(currentSlot);
        }
    }

    public void TrashTapped()
    {
        trashInfoGO.SetActive(true);
        // The confirm button appears only when an ad can be played; otherwise the text explains
        // why trashing is unavailable.
        trashButtonGO.SetActive(Advertisement.IsReady());
        trashInfoText.text = Advertisement.IsReady() ? "Do you really want to trash this chest by watching an ad?" : "We can not play any video ad. Are you connected to internet? Or maybe you have watched too many ads already. Try it later.";
    }

    public void TrashCancelTapped()
    {
        trashInfoGO.SetActive(false);
    }

    public void TrashConfirmTapped()
    {
        // Checked again because the ad may have become unavailable since the dialog opened.
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = AdWatched };
            Advertisement.Show(string.Empty, options);
        }
    }

    private void AdWatched(ShowResult result)
    {
        // Any other result leaves the dialog open and the chest in its slot.
        if (result == ShowResult.Finished)
        {
            trashInfoGO.SetActive(false);
            Hide();

            Analytics.CustomEvent("WatchAd.TrashChest", new Dictionary<string, object>());

            if (OnTrashAction != null)
            {
                OnTrashAction(currentSlot);
            }
        }
    }
    #endregion
}
