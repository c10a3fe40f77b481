/*
 * Apex AI scorer that returns its configured score when no slot holds a chest of size
 * noChestSizeID, and 0 otherwise.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.Utilities;

public class NoSameChestScorer : ContextualScorerBase<ChestDealerContext> {

    [ApexSerialization]
    public int noChestSizeID;

    public override float Score (ChestDealerContext context) {
        return HasChestSizeID(context, noChestSizeID) ? 0 : score;
    }

    /// <summary>
    /// Setting noChestSizeID to -1 would match empty slots instead.
    /// </summary>
    bool HasChestSizeID(ChestDealerContext context, int sizeID) {
        for (int slotIndex = 0; slotIndex < context.GetMaxChests(); slotIndex++) {
            if (context.GetChestSizeAtSlot(slotIndex) == sizeID) {
                return true;
            }
        }

        return false;
    }
}
