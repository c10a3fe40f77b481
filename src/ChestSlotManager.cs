/*
 * Keeps the chest slots in step with saved data and routes taps on them. Initialize runs once: it
 * clears and numbers the slots, subscribes to their tap events and loads saved chests.
 * PutChestIntoFreeSlot also calls it, so a chest can arrive before Start. A tap picks an
 * OpenChestScreen mode from the chest's state and from whether another slot is unlocking, and
 * hands over the confirm and trash handlers that the screen calls back. Each slot persists under
 * "Chest_" plus its index, as a bool for whether a chest is there plus the chest's own data.
 */
using UnityEngine;
using UnityEngine.Analytics;
using BrivaVia.Lantelin;
using Stores;
using System.Collections.Generic;
using Game = BrivaVia.Lantelin.Saver.Game;

public class ChestSlotManager : MonoBehaviour
{
    public ChestSlot[] slots;
    private bool initialized;

    void Initialize()
    {
        if (!initialized)
        {
            initialized = true;

            for (int i = 0; i < slots.Length; i++)
            {
                slots[i].Chest = null;
                slots[i].SlotIndex = i;
                slots[i].SlotTappedEvent += SlotTappedEvent;
            }

            Load();
        }
    }

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Checks run in this order. An empty slot does nothing. A chest already unlocking opens if it
    /// is finished, or else shows its progress. Otherwise the screen offers to start unlocking when
    /// no slot is unlocking, or to open for gems when another slot is.
    /// </summary>
    void SlotTappedEvent(int index)
    {
        if (slots[index].Chest == null)
        {
            // Nothing to do            
            return;
        }

        if (slots[index].Chest.IsOpening)
        {
            if (slots[index].Chest.IsOpen)
            {
                // Open the chest
                OpenChest(slots[index]);
            }
            else
            {
                OverPanels.OpenChestScreen.ShowInOpeningProcess(slots[index], OpenUnlockingConfirmed, TrashChest);
            }

            return;
        }

        int slotOpenInProgressIndex = GetOpeningSlotIndex();
        
        if (slotOpenInProgressIndex < 0)
        {
            OverPanels.OpenChestScreen.ShowStartOpen(slots[index], StartUnlockConfirmed, TrashChest);
            return;
        }

        if (slotOpenInProgressIndex == index)
        {
            OverPanels.OpenChestScreen.ShowInOpeningProcess(slots[index], OpenUnlockingConfirmed, TrashChest);
            Debug.LogWarning("WTF?! Should never happen");
        }
        else
        {
            OverPanels.OpenChestScreen.ShowOtherIsOpening(slots[index], OpenLockedConfirmed, TrashChest);
        }
    }

    /// <summary>
    /// Returns the first slot whose chest is unlocking but not yet open, or -1 if there is none.
    /// SlotTappedEvent offers to start unlocking only when this returns -1.
    /// </summary>
    int GetOpeningSlotIndex()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].Chest != null && slots[i].Chest.IsOpening && !slots[i].Chest.IsOpen)
            {
                return i;
            }
        }

        return -1;
    }

    void StartUnlockConfirmed(ChestSlot slot)
    {
        slot.Chest.StartUnlock();
        // Saves only this slot's chest data; the presence flag was written when the chest was
        // placed.
        slot.Chest.Save("Chest_" + slot.SlotIndex);
        slot.Refresh();
    }

    void OpenUnlockingConfirmed(ChestSlot slot)
    {
        // The price is read again for the deduction and for the analytics event. For example, a
        // price of 12 with 15 gems leaves 3. With fewer gems than the price, the player is sent to
        // the shop instead.
        if (Currency.Gems.Amount >= slot.Chest.GetGemsToOpenNow)
        {
            Currency.Gems.Amount -= slot.Chest.GetGemsToOpenNow;
            string eventName = "Gems.Sink.UnlockChest";
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Amount", slot.Chest.GetGemsToOpenNow);
            Analytics.CustomEvent(eventName, eventData);
            OpenChest(slot);
        }
        else
        {
            MMManager.Instance.GoToShop();
        }
    }

    /// <summary>
    /// Same gem payment as OpenUnlockingConfirmed, used when the chest is still locked because
    /// another slot is unlocking.
    /// </summary>
    void OpenLockedConfirmed(ChestSlot slot)
    {
        if (Currency.Gems.Amount >= slot.Chest.GetGemsToOpenNow)
        {
            Currency.Gems.Amount -= slot.Chest.GetGemsToOpenNow;
            string eventName = "Gems.Sink.UnlockChest";
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Amount", slot.Chest.GetGemsToOpenNow);
            Analytics.CustomEvent(eventName, eventData);
            OpenChest(slot);
        }
        else
        {
            MMManager.Instance.GoToShop();
        }
    }

    /// <summary>
    /// Clears the slot and writes false for its presence flag. The chest's own saved data is left
    /// in place, and Load ignores it while the flag is false.
    /// </summary>
    void TrashChest(ChestSlot slot)
    {
        slot.Chest = null;
        Game.Save<bool>(false, "Chest_" + slot.SlotIndex);
    }

    void OpenChest(ChestSlot slot)
    {
        // Keeps a reference before TrashChest clears the slot, since the reward screen still needs
        // the chest.
        Chest chest = slot.Chest;
        chest.OpenChest();

        TrashChest(slot);

        OverPanels.ChestRewardScreen.Show(chest);

        // FreeChestGiver reads this counter when granting free chests.
        Player.Stats.ChestsOpened++;
    }

    /// <summary>
    /// When every slot is full, nothing happens and the chest is not stored.
    /// </summary>
    public void PutChestIntoFreeSlot(Chest chest)
    {
        Initialize();
        ChestSlot freeSlot = GetFirstEmptySlot();
        if (freeSlot != null)
        {
            freeSlot.Chest = chest;
            freeSlot.PlayFilledEffect();
            Save();
        }
    }

    ChestSlot GetFirstEmptySlot()
    {
        foreach (var chestSlot in slots)
        {
            if (chestSlot.Chest == null)
            {
                return chestSlot;
            }
        }

        return null;
    }

    /// <summary>
    /// Rewrites every slot's flag, plus the chest data of each filled slot.
    /// </summary>
    void Save()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].Chest == null)
            {
                Game.Save<bool>(false, "Chest_" + i);
            }
            else
            {
                Game.Save<bool>(true, "Chest_" + i);
                slots[i].Chest.Save("Chest_" + i);
            }
        }
    }

    /// <summary>
    /// A slot with no saved flag keeps the null that Initialize set.
    /// </summary>
    void Load()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (Game.Exists("Chest_" + i))
            {
                bool chestExists = Game.Load<bool>("Chest_" + i);
                if (chestExists)
                {
                    slots[i].Chest = Chest.Load("Chest_" + i);
                }
                else
                {
                    slots[i].Chest = null;
                }                
            }
        }
    }
}
