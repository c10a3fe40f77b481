using UnityEngine;
using System;

/// <summary>
/// The gem packs of InAppMerchant.GemPacks, bought through the store, which grants a paid pack's
/// gems. Nothing here is noteworthy.
/// </summary>
public class ShopGemsManager : MonoBehaviour
{
	public event Action NoteworthyEvent;
	public bool IsNoteworthy { get; private set; }

	public void Init()
	{
		IsNoteworthy = false;
	}

	#region UI Callbacks
	public void BuyTapped(int pack)
	{
		if (pack >= 0 && pack < InAppMerchant.GemPacks.Length)
			InAppMerchant.Instance.BuyProductID(InAppMerchant.GemPacks[pack]);
	}
	#endregion
}
