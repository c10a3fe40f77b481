/*
 * Tracks two free-chest timers, each stored as the moment that chest becomes ready; a chest is
 * ready once the current local time reaches its moment. Initialize loads saved times or sets
 * defaults, and saves at once when defaults were made. StartReadyChest spends a ready chest and
 * schedules it after the later pending timer, while GrantFreeChest makes one ready immediately.
 * Times are stored with DateTime.ToBinary under two fixed keys, and only when marked dirty.
 */
using UnityEngine;
using System;
using BrivaVia.Lantelin;
using Game = BrivaVia.Lantelin.Saver.Game;

public class FreeChestTimer : MonoBehaviour
{
    /// <summary>
    /// MinValue counts as already ready.
    /// </summary>
    private DateTime timeToReadyChest1 = DateTime.MinValue;
    private DateTime timeToReadyChest2 = DateTime.MinValue;

    public int freeChestFrequencyHours = 4;
    /// <summary>
    /// When this is set and nothing is saved yet, both timers stay at MinValue, so both chests are
    /// ready on first run. Otherwise they become ready after one and two frequency periods.
    /// </summary>
    public bool grantFreeChestsAtStart;

    private bool timesAreDirty;
    private bool initialized;

    void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
            Load();
            Save();
        }
    }

    /// <summary>
    /// Returns now plus the longer remaining wait, so a newly scheduled chest starts counting after
    /// the chest that finishes last.
    /// </summary>
    DateTime LastChestEndsOrNow()
    {
        int rest1 = GetRemainingSecondsToAction(timeToReadyChest1);
        int rest2 = GetRemainingSecondsToAction(timeToReadyChest2);
        int maxRest = Mathf.Max(rest1, rest2);
        return System.DateTime.Now.AddSeconds(maxRest);
    }

    bool IsReady(DateTime timeToReadyChest)
    {
        return System.DateTime.Compare(System.DateTime.Now, timeToReadyChest) >= 0;
    }

    int GetRemainingSecondsToAction(DateTime timeToReadyChest)
    {
        if (IsReady(timeToReadyChest))
        {
            return 0;
        }
        else
        {
            // Truncated to whole seconds.
            return (int)timeToReadyChest.Subtract(System.DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// Returns 0 when either chest is ready.
    /// </summary>
    public int GetMinRemainingSeconds()
    {
        int rest1 = GetRemainingSecondsToAction(timeToReadyChest1);
        int rest2 = GetRemainingSecondsToAction(timeToReadyChest2);
        return Mathf.Min(rest1, rest2);
    }

    public int ReadyChestsCount()
    {
        Initialize();
        int chestsReady = 0;
        if (IsReady(timeToReadyChest1))
        {
            chestsReady++;
        }
        if (IsReady(timeToReadyChest2))
        {
            chestsReady++;
        }

        return chestsReady;
    }

    public void StartReadyChest()
    {
        Initialize();
        // Spends at most one chest per call. Chest 1 is preferred when both are ready, and nothing
        // changes when neither is.
        if (IsReady(timeToReadyChest1))
        {
            // Example: with a frequency of 4 h and chest 2 due in 3 h, chest 1 becomes ready in 7
            // h, which keeps the two chests staggered.
            timeToReadyChest1 = LastChestEndsOrNow().AddHours(freeChestFrequencyHours);
            timesAreDirty = true;
        }
        else if (IsReady(timeToReadyChest2))
        {
            timeToReadyChest2 = LastChestEndsOrNow().AddHours(freeChestFrequencyHours);
            timesAreDirty = true;
        }

        Save();
    }

    public void GrantFreeChest()
    {
        Initialize();
        int rest1 = GetRemainingSecondsToAction(timeToReadyChest1);
        int rest2 = GetRemainingSecondsToAction(timeToReadyChest2);
        // Moves the timer with the longer wait to now; on a tie, chest 1 is chosen. For example, 2
        // h and 5 h remaining make chest 2 ready and leave chest 1 at 2 h.
        if (rest1 < rest2)
        {
            timeToReadyChest2 = System.DateTime.Now;
        }
        else
        {
            timeToReadyChest1 = System.DateTime.Now;
        }
        timesAreDirty = true;

        Save();
    }

    void Save()
    {
        if (timesAreDirty)
        {
            Game.Save<long>(timeToReadyChest1.ToBinary(), "FreeChest.timeToReadyChest1");
            Game.Save<long>(timeToReadyChest2.ToBinary(), "FreeChest.timeToReadyChest2");
        }
        // Cleared even when nothing was written.
        timesAreDirty = false;
    }

    void Load()
    {
        if (Game.Exists("FreeChest.timeToReadyChest1"))
        {
            timeToReadyChest1 = DateTime.FromBinary(Game.Load<long>("FreeChest.timeToReadyChest1"));
        }
        else if (!grantFreeChestsAtStart)
        {
            timeToReadyChest1 = System.DateTime.Now.AddHours(freeChestFrequencyHours);
            timesAreDirty = true;
        }

        if (Game.Exists("FreeChest.timeToReadyChest2"))
        {
            timeToReadyChest2 = DateTime.FromBinary(Game.Load<long>("FreeChest.timeToReadyChest2"));
        }
        else if (!grantFreeChestsAtStart)
        {
            timeToReadyChest2 = System.DateTime.Now.AddHours(freeChestFrequencyHours * 2);
            timesAreDirty = true;
        }
    }
}
