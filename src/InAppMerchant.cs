/*
 * Registers the gem pack and starter pack product ids with the store on Start and forwards
 * purchases to it. A successful purchase either raises StarterPackBoughtEvent or adds the gems of
 * the matching pack. A failed purchase changes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Stores;
using BrivaVia.Lantelin;

/// <summary>
/// In-app purchases through the store: the starter pack and the gem packs.
/// </summary>
public class InAppMerchant : MonoBehaviour
{
	public static InAppMerchant Instance { get; private set; }

	public const string StarterPack = "starter_pack";
	/// <summary>
	/// Entries line up with GemPackAmounts: the pack at position i grants GemPackAmounts[i].
	/// </summary>
	public static readonly string[] GemPacks = { "gems_pack_small", "gems_pack_medium", "gems_pack_large" };
	/// <summary>
	/// Gems granted by each entry of GemPacks.
	/// </summary>
	public static readonly int[] GemPackAmounts = { 100, 550, 1200 };

	public event Action StarterPackBoughtEvent;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void Start()
	{
		List<string> productIds = new List<string>(GemPacks);
		productIds.Add(StarterPack);
		Store.Initialize(productIds, null);
	}

	public bool IsInitialized()
	{
		return Store.IsInitialized;
	}

	public void BuyProductID(string productId)
	{
		// A request made before the store is initialized is dropped without any callback.
		if (IsInitialized())
		{
			Store.Purchase(productId, PurchaseFinished);
		}
	}

	void PurchaseFinished(string productId, bool success)
	{
		if (!success)
		{
			return;
		}

		if (productId == StarterPack)
		{
			if (StarterPackBoughtEvent != null)
			{
				StarterPackBoughtEvent();
			}
			return;
		}

		// Example: gems_pack_medium is at index 1, so 550 gems are added. An unknown id gives -1
		// and adds nothing.
		int pack = Array.IndexOf(GemPacks, productId);
		if (pack >= 0)
		{
			Currency.Gems.Amount += GemPackAmounts[pack];
		}
	}
}
