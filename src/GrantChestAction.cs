/*
 * Apex AI action that stores its serialized chestSizeToGrant as the context's chosen size id.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;

public class GrantChestAction : ActionBase<ChestDealerContext> {

    [ApexSerialization]
    public int chestSizeToGrant;

    public override void Execute(ChestDealerContext context) {
        context.GrantChestSize(chestSizeToGrant);
    }
}
