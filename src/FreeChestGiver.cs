/*
 * Grants one-time free chests through FreeChestsPanel as the player's counts pass set milestones:
 * 1, 2, 3, 5 and 7 adventures embarked, and 1, 2 and 3 chests opened. Start checks every milestone
 * in order, and each grant sets its flag and saves all flags at once, so it is not repeated. A
 * milestone is skipped while two free chests are already ready, which leaves its flag false so a
 * later Start can grant it.
 */
using UnityEngine;
using Stores;
using Game = BrivaVia.Lantelin.Saver.Game;

public class FreeChestGiver : MonoBehaviour
{
    public FreeChestsPanel freeChests;

    /// <summary>
    /// One flag per milestone. Each is false until that chest has been granted, and the code only
    /// ever sets it to true.
    /// </summary>
    bool initChest1Given;
    bool initChest2Given;
    bool initChest3Given;
    bool initChest4Given;
    bool initChest5Given;

    bool afterOpenedChest1Given;
    bool afterOpenedChest2Given;
    bool afterOpenedChest3Given;

    bool initialized;

    void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
            Load();
        }
    }

    void Start()
    {
        Initialize();

        // ChestsReadyCount reads the panel's cached count, which GrandFreeChest refreshes, so
        // grants made earlier in this same Start count toward the limit of two. For example, with
        // 3 adventures and no ready chests, the first two milestones grant and the third waits for
        // a later Start.
        if (!initChest1Given && freeChests.ChestsReadyCount < 2 && Player.Stats.AdventuresEmbarked >= 1)
        {
            freeChests.GrandFreeChest();
            initChest1Given = true;
            Save();
        }
        if (!initChest2Given && freeChests.ChestsReadyCount < 2 && Player.Stats.AdventuresEmbarked >= 2)
        {
            freeChests.GrandFreeChest();
            initChest2Given = true;
            Save();
        }
        if (!initChest3Given && freeChests.ChestsReadyCount < 2 && Player.Stats.AdventuresEmbarked >= 3)
        {
            freeChests.GrandFreeChest();
            initChest3Given = true;
            Save();
        }
        if (!initChest4Given && freeChests.ChestsReadyCount < 2 && Player.Stats.AdventuresEmbarked >= 5)
        {
            freeChests.GrandFreeChest();
            initChest4Given = true;
            Save();
        }
        if (!initChest5Given && freeChests.ChestsReadyCount < 2 && Player.Stats.AdventuresEmbarked >= 7)
        {
            freeChests.GrandFreeChest();
            initChest5Given = true;
            Save();
        }

        // The opened-chest milestones share the same limit, and they are checked only after the
        // adventure milestones have had their chance at a free space.
        if (!afterOpenedChest1Given && freeChests.ChestsReadyCount < 2 && Player.Stats.ChestsOpened >= 1)
        {
            freeChests.GrandFreeChest();
            afterOpenedChest1Given = true;
            Save();
        }
        if (!afterOpenedChest2Given && freeChests.ChestsReadyCount < 2 && Player.Stats.ChestsOpened >= 2)
        {
            freeChests.GrandFreeChest();
            afterOpenedChest2Given = true;
            Save();
        }
        if (!afterOpenedChest3Given && freeChests.ChestsReadyCount < 2 && Player.Stats.ChestsOpened >= 3)
        {
            freeChests.GrandFreeChest();
            afterOpenedChest3Given = true;
            Save();
        }
    }

    /// <summary>
    /// Writes all eight flags on every call, whichever one changed.
    /// </summary>
    void Save()
    {
        Game.Save<bool>(initChest1Given, "FreeChestGiver.InitChest1Given");
        Game.Save<bool>(initChest2Given, "FreeChestGiver.InitChest2Given");
        Game.Save<bool>(initChest3Given, "FreeChestGiver.InitChest3Given");
        Game.Save<bool>(initChest4Given, "FreeChestGiver.InitChest4Given");
        Game.Save<bool>(initChest5Given, "FreeChestGiver.InitChest5Given");

        Game.Save<bool>(afterOpenedChest1Given, "FreeChestGiver.AfterOpenedChest1Given");
        Game.Save<bool>(afterOpenedChest2Given, "FreeChestGiver.AfterOpenedChest2Given");
        Game.Save<bool>(afterOpenedChest3Given, "FreeChestGiver.AfterOpenedChest3Given");
    }

    /// <summary>
    /// A key that was never saved leaves its flag false.
    /// </summary>
    void Load()
    {
        if (Game.Exists("FreeChestGiver.InitChest1Given"))
        {
            initChest1Given = Game.Load<bool>("FreeChestGiver.InitChest1Given");
        }
        if (Game.Exists("FreeChestGiver.InitChest2Given"))
        {
            initChest2Given = Game.Load<bool>("FreeChestGiver.InitChest2Given");
        }
        if (Game.Exists("FreeChestGiver.InitChest3Given"))
        {
            initChest3Given = Game.Load<bool>("FreeChestGiver.InitChest3Given");
        }
        if (Game.Exists("FreeChestGiver.InitChest4Given"))
        {
            initChest4Given = Game.Load<bool>("FreeChestGiver.InitChest4Given");
        }
        if (Game.Exists("FreeChestGiver.InitChest5Given"))
        {
            initChest5Given = Game.Load<bool>("FreeChestGiver.InitChest5Given");
        }

        if (Game.Exists("FreeChestGiver.AfterOpenedChest1Given"))
        {
            afterOpenedChest1Given = Game.Load<bool>("FreeChestGiver.AfterOpenedChest1Given");
        }
        if (Game.Exists("FreeChestGiver.AfterOpenedChest2Given"))
        {
            afterOpenedChest2Given = Game.Load<bool>("FreeChestGiver.AfterOpenedChest2Given");
        }
        if (Game.Exists("FreeChestGiver.AfterOpenedChest3Given"))
        {
            afterOpenedChest3Given = Game.Load<bool>("FreeChestGiver.AfterOpenedChest3Given");
        }
    }
}
