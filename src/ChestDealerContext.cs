/*
 * Apex AI context for choosing which chest size to grant. The constructor snapshots each slot's
 * chest size id, using -1 for an empty slot, and actions report their pick through GrantChestSize
 * into SizeID.
 */
using UnityEngine;
using Apex.AI;

public class ChestDealerContext : IAIContext {

    /// <summary>
    /// Filled once at construction, so later changes to the slots are not reflected.
    /// </summary>
    int[] chestSizesInPossession;

    public int SizeID { get; private set; }

    public int QuestNumber { get; set; }

	public ChestDealerContext (ChestSlot[] slots) {
        chestSizesInPossession = new int[slots.Length];
        for (int slotIndex = 0; slotIndex < slots.Length; slotIndex++) {
            if (slots[slotIndex].Chest == null) {
                chestSizesInPossession[slotIndex] = -1;
            } else {
                chestSizesInPossession[slotIndex] = slots[slotIndex].Chest.Size.id;
            }
        }
	}

    public int GetMaxChests() {
        return chestSizesInPossession.Length;
    }

    public int GetChestSizeAtSlot(int slotIndex) {
        return chestSizesInPossession[slotIndex];
    }

    public bool IsAnySlotEmpty() {
        for (int slotIndex = 0; slotIndex < chestSizesInPossession.Length; slotIndex++) {
            if (chestSizesInPossession[slotIndex] == -1) {
                return true;
            }
        }

        return false;
    }

    public bool AreAllSlotsEmpty() {
        for (int slotIndex = 0; slotIndex < chestSizesInPossession.Length; slotIndex++) {
            // Any id above -1 counts as a filled slot; an empty slots array returns true here and
            // false from IsAnySlotEmpty.
            if (chestSizesInPossession[slotIndex] > -1) {
                return false;
            }
        }

        return true;
    }

    public void GrantChestSize(int sizeID) {
        SizeID = sizeID;
    }
}
