using System.Collections;
using UnityEngine;
using Apex.AI;

/// <summary>
/// Main menu scene manager. After a won adventure it deals the owed chest into the chest slots. Its shop badge
/// shows while the shop is noteworthy.
/// </summary>
public class MMManager : MonoBehaviour
{
	public static MMManager Instance { get; private set; }

	public ShopScreen shopScreen;
	public ChestSlotManager chestSlotManager;
	public ProfileScreen profileScreen;
	public Sprite[] portraitSprites;
	public GameObject shopBadge;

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

	IEnumerator Start()
	{
		// The shop's sections may raise their events during ShopScreen's Start, before or after this one.
		shopScreen.NoteworthyEvent += RefreshShopBadge;
		RefreshShopBadge();

		// One frame later, so the chest slots have loaded their saved chests.
		yield return null;

		if (AdventureManager.Instance != null && AdventureManager.Instance.ChestPending)
		{
			AdventureManager.Instance.ChestPending = false;
			GrantAdventureChest(AdventureManager.Instance.ChestQuestNumber);
		}
	}

	void RefreshShopBadge()
	{
		shopBadge.SetActive(shopScreen.IsNoteworthy);
	}

	/// <summary>
	/// The ChestDealer AI picks the size from the chests held; with every slot full the chest is lost.
	/// </summary>
	void GrantAdventureChest(int questNumber)
	{
		ChestDealerContext context = new ChestDealerContext(chestSlotManager.slots) { QuestNumber = questNumber };
		AIManager.ExecuteAI(AINameMap.ChestDealer, context);

		Chest chest = ChestFactory.Instance.CreateChest(context.SizeID, questNumber);
		chestSlotManager.PutChestIntoFreeSlot(chest);
	}

	/// <summary>
	/// The profile button of the main menu.
	/// </summary>
	public void ProfileTapped()
	{
		profileScreen.Show(portraitSprites, null);
	}

	public void GoToShop()
	{
		shopScreen.container.GoToItem(shopScreen.containerIndex);
	}
}
