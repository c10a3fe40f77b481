/*
 * Runs a timed starter pack offer. Once more than 10 chests have been opened and the pack is
 * neither bought nor missed, it waits for the in-app merchant, starts a countdown, expands its
 * item and reports itself noteworthy. The purchase comes back through the merchant's
 * StarterPackBoughtEvent, which grants gold, gems and a chest and marks the pack as bought. Three
 * values are saved: bought, missed and the end time, where DateTime.MaxValue means the countdown
 * has not started. Init loads them, so it must run before the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Saver = BrivaVia.Lantelin.Saver;
using BrivaVia.Lantelin;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ShopStarterPack : MonoBehaviour
{
    /// <summary>
    /// 1440 minutes is 24 hours.
    /// </summary>
    private const int OfferDurationMinutes = 1440;
    private const int StarterPackGoldAmount = 30000;
    private const int StarterPackGemsAmount = 1200;

    public ExpandableItem exItem;
    public Text timeLabel;
    public Text goldLabel;
    public Text gemsLabel;

    public AudioSource currencyAudio;
    public AudioSource buyAudio;

    private bool starterPackAlreadyBought;
    private bool starterPackMissed;
    /// <summary>
    /// MaxValue marks a timer that has not started; no current time is later than it, so Init's
    /// expiry check cannot pass.
    /// </summary>
    private DateTime starterPackEndTime = DateTime.MaxValue;

    public event Action NoteworthyEvent;
    private bool isNoteworthy;
    public bool IsNoteworthy { get { return isNoteworthy; } private set { isNoteworthy = value; } }

    /// <summary>
    /// The subscription is only added once the merchant is ready, so removing it here is harmless
    /// if it was never added.
    /// </summary>
    void OnDisable()
    {
        if (InAppMerchant.Instance != null)
            InAppMerchant.Instance.StarterPackBoughtEvent -= StarterPackBought;
    }

    public void Init()
    {
        Load();

        if (!starterPackAlreadyBought)
        {
            // If the saved end time is already past, the offer is marked missed and saved; it
            // stays missed until ReenableMissedStartedPack clears it.
            if (DateTime.Compare(DateTime.Now, starterPackEndTime) > 0)
            {
                starterPackMissed = true;
                Save();
            }
        }

        if (IsStarterPackAvailableToBuy())
        {
            StartCoroutine(CheckInAppMerchantInitialization());
        }
        else
        {
            IsNoteworthy = false;
        }
    }

    private bool IsStarterPackAvailableToBuy()
    {
        if (starterPackAlreadyBought || starterPackMissed)
            return false;

        // The count must be strictly above 10; exactly 10 opened chests is not enough.
        if (Player.Stats.ChestsOpened > 10)
            return true;

        return false;
    }

    private IEnumerator CheckInAppMerchantInitialization()
    {
        // Polls once per second until the merchant reports it is ready.
        while (!InAppMerchant.Instance.IsInitialized())
        {
            yield return new WaitForSeconds(1f);
        }

        InAppMerchant.Instance.StarterPackBoughtEvent += StarterPackBought;

        // The end time is set only on first display, so an offer already running keeps its saved
        // end time across restarts.
        if (DateTime.Compare(starterPackEndTime, DateTime.MaxValue) >= 0)
        {
            starterPackEndTime = DateTime.Now.AddMinutes(OfferDurationMinutes);
            Save();
        }

        goldLabel.text = Utils.GetFormatedAmount(StarterPackGoldAmount);
        gemsLabel.text = Utils.GetFormatedAmount(StarterPackGemsAmount);
        StartCoroutine(TimeRefreshCoroutine());

        exItem.ToggleExpand(true);

        IsNoteworthy = true;

        if (NoteworthyEvent != null)
            NoteworthyEvent();
    }

    private IEnumerator TimeRefreshCoroutine()
    {
        while (true)
        {
            // Only Init acts on expiry; here the remaining seconds simply go below zero once the
            // end time passes.
            int remainingSeconds = (int)starterPackEndTime.Subtract(DateTime.Now).TotalSeconds;
            timeLabel.text = Utils.GetFormattedTime_Hours(remainingSeconds);
            yield return new WaitForSeconds(1f);
        }
    }

    private void StarterPackBought()
    {
        GrantStarterPack();
        exItem.ToggleExpand(false);

        // Saved after the grant so the offer does not come back on the next Init.
        starterPackAlreadyBought = true;
        Save();
    }

    private void GrantStarterPack()
    {
        Currency.Gold.Amount += StarterPackGoldAmount;
        Currency.Gems.Amount += StarterPackGemsAmount;

        currencyAudio.Play();
        buyAudio.Play();

        Analytics.CustomEvent("Gold.Source.StarterPack", new Dictionary<string, object> { { "Amount", StarterPackGoldAmount } });
        Analytics.CustomEvent("Gems.Source.StarterPack", new Dictionary<string, object> { { "Amount", StarterPackGemsAmount } });

        // Grants an opened chest of size index 3 for the highest quest, in addition to the
        // currency.
        Chest c = ChestFactory.Instance.CreateChest(3, Player.Quests.HighestQuestNumber);
        c.OpenChest();
        OverPanels.ChestRewardScreen.Show(c);
    }

    public void BuyStarterTapped()
    {
        // Nothing is granted here; the grant happens in StarterPackBought when the merchant raises
        // its event.
        InAppMerchant.Instance.BuyProductID(InAppMerchant.StarterPack);
    }

    /// <summary>
    /// Clears all three saved values, so the next Init treats the pack as a new offer if the chest
    /// count qualifies; it does not start the countdown itself.
    /// </summary>
    public void ReenableMissedStartedPack()
    {
        starterPackAlreadyBought = false;
        starterPackMissed = false;
        starterPackEndTime = DateTime.MaxValue;
        Save();
    }

    private void Save()
    {
        Saver.Game.Save<bool>(starterPackAlreadyBought, "Shop.StarterPackAlreadyBought");
        Saver.Game.Save<bool>(starterPackMissed, "Shop.StarterPackMissed");
        // The DateTime is stored as a long with ToBinary and restored with FromBinary in Load.
        Saver.Game.Save<long>(starterPackEndTime.ToBinary(), "Shop.StarterPackEndTime");
    }

    private void Load()
    {
        // Missing keys keep the field defaults: not bought, not missed, and an end time of
        // MaxValue.
        if (Saver.Game.Exists("Shop.StarterPackAlreadyBought"))
            starterPackAlreadyBought = Saver.Game.Load<bool>("Shop.StarterPackAlreadyBought");
        if (Saver.Game.Exists("Shop.StarterPackMissed"))
            starterPackMissed = Saver.Game.Load<bool>("Shop.StarterPackMissed");
        if (Saver.Game.Exists("Shop.StarterPackEndTime"))
            starterPackEndTime = DateTime.FromBinary(Saver.Game.Load<long>("Shop.StarterPackEndTime"));
    }
}
