/*
 * Shows the two free chests and a countdown, and opens a chest when tapped. Refresh reads the
 * ready count from FreeChestTimer into a cached field, sets each chest's animation from it, and
 * runs a per-second countdown only while no chest is ready. ChestReadyCoroutine polls the timer
 * once a second and refreshes when the count changes, so chests turn ready on screen without any
 * input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Stores;
using UnityEngine.UI;
using System;
using BrivaVia.Lantelin;

public class FreeChestsPanel : MonoBehaviour
{
    public FreeChestTimer timer;
    public Animator chest1Anim;
    public Animator chest2Anim;
    public GameObject openGO;
    public GameObject nextInGO;
    public Text nextInText;

    private IEnumerator timeRefreshCoroutine;
    private int lastChestsReadyCount;
    private bool initialized;

    /// <summary>
    /// Returns the cached value from the last Refresh, not a fresh read from the timer.
    /// </summary>
    public int ChestsReadyCount
    {
        get
        {
            Initialize();
            return lastChestsReadyCount;
        }
    }

    void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
            Refresh();
        }
    }

    void Start()
    {
        Initialize();

        StartCoroutine(ChestReadyCoroutine());
    }

    void Refresh()
    {
        lastChestsReadyCount = timer.ReadyChestsCount();

        if (lastChestsReadyCount >= 1)
        {
            // A random start point in the clip keeps the two ready animations from playing in
            // step.
            chest1Anim.Play("FreeChestReady", 0, UnityEngine.Random.value);
        }
        else
        {
            chest1Anim.Play("FreeChestNotReady");
        }

        if (lastChestsReadyCount >= 2)
        {
            chest2Anim.Play("FreeChestReady", 0, UnityEngine.Random.value);
        }
        else
        {
            chest2Anim.Play("FreeChestNotReady");
        }

        openGO.SetActive(lastChestsReadyCount >= 1);
        nextInGO.SetActive(lastChestsReadyCount == 0);
        if (lastChestsReadyCount == 0)
        {
            nextInText.text = Utils.GetFormattedTime(timer.GetMinRemainingSeconds());
            // Any earlier countdown is stopped before a new one starts, so only one runs. The
            // stored IEnumerator is what StopCoroutine needs to stop it.
            if (timeRefreshCoroutine != null)
                StopCoroutine(timeRefreshCoroutine);
            timeRefreshCoroutine = RefreshTimeCoroutine();
            StartCoroutine(timeRefreshCoroutine);
        }
        else if (timeRefreshCoroutine != null)
        {
            StopCoroutine(timeRefreshCoroutine);
            timeRefreshCoroutine = null;
        }
    }

    IEnumerator ChestReadyCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (timer.ReadyChestsCount() != lastChestsReadyCount)
            {
                Refresh();
            }
        }
    }

    IEnumerator RefreshTimeCoroutine()
    {
        while (true)
        {
            nextInText.text = Utils.GetFormattedTime(timer.GetMinRemainingSeconds());
            yield return new WaitForSeconds(1);
        }
    }

    public void Tapped()
    {
        int readyChests = timer.ReadyChestsCount();
        if (readyChests > 0)
        {
            // The chest is opened immediately and its rewards are shown; only then does the timer
            // spend the ready chest.
            Chest chest = ChestFactory.Instance.CreateChest(0, Player.Quests.HighestQuestNumber);
            chest.OpenChest();

            OverPanels.ChestRewardScreen.Show(chest);

            Player.Stats.FreeChestsOpened++;

            timer.StartReadyChest();
            Refresh();
        }
    }

    /// <summary>
    /// Makes a chest ready now and refreshes the cached count that FreeChestGiver checks.
    /// </summary>
    public void GrandFreeChest()
    {
        timer.GrantFreeChest();
        Refresh();
    }
}
