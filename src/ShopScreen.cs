/*
 * Coordinates the shop tab. It sets up every shop section once, combines their noteworthy flags
 * and events, and refreshes the daily card offers whenever its tab is selected in the container.
 * Initialize is guarded by initialized, so Start and the first tab selection can both call it
 * safely. On selection, a new game day triggers the daily refresh and resets the check time;
 * otherwise the current offers are refreshed.
 */
using UnityEngine;
using BrivaVia.Lantelin;
using System;

public class ShopScreen : MonoBehaviour
{
    public ItemContainer container;
    public int containerIndex;

    public GameObject refreshTimeGO;

    public ShopCardManager shopCardManager;
    public ShopChestBooster shopChestBooster;
    public ShopChest shopChestNefrit;
    public ShopChest shopChestCrystal;
    public ShopGemsManager shopGemsManager;
    public ShopStarterPack shopStarterPack;

    /// <summary>
    /// Only the gems, the two chests and the starter pack count; the card manager and the chest
    /// booster are not included.
    /// </summary>
    public bool IsNoteworthy { get { return shopGemsManager.IsNoteworthy || shopChestNefrit.IsNoteworthy || shopChestCrystal.IsNoteworthy || shopStarterPack.IsNoteworthy; } }
    public event Action NoteworthyEvent;

    private bool initialized;

    private void Initialize()
    {
        if (!initialized)
        {
            // Any section's NoteworthyEvent is passed on as this screen's NoteworthyEvent.
            shopGemsManager.NoteworthyEvent += TriggerNoteworthyEvent;
            shopChestNefrit.NoteworthyEvent += TriggerNoteworthyEvent;
            shopChestCrystal.NoteworthyEvent += TriggerNoteworthyEvent;
            shopStarterPack.NoteworthyEvent += TriggerNoteworthyEvent;
            
            shopCardManager.Init();
            shopChestBooster.Init();
            shopChestNefrit.Init();
            shopChestCrystal.Init();
            shopGemsManager.Init();
            shopStarterPack.Init();

            initialized = true;
        }
    }

    private void TriggerNoteworthyEvent() { if (NoteworthyEvent != null) NoteworthyEvent(); }

    void Awake()
    {
        // ItemSelected calls Initialize itself, so a selection that arrives before Start still
        // sets the sections up first.
        container.ItemSelectedEvent += ItemSelected;
    }

    void Start()
    {
        Initialize();
    }

    private void ItemSelected(int index)
    {
        if (index == containerIndex)
        {
            Initialize();
            Refresh();
            refreshTimeGO.SetActive(true);
        }
    }

    private void Refresh()
    {
        if (IsNewDay())
        {
            NewDayRefresh();
        }
        else
        {
            OldDayRefresh();
        }
    }

    private bool IsNewDay()
    {
        return NextTimeChecker.ShopRefresh_Hours.IsNextGameDay();
    }

    private void NewDayRefresh()
    {
        shopCardManager.NewDayRefresh();
        // Records now as the last check, so IsNewDay stays false until the next game day.
        NextTimeChecker.ShopRefresh_Hours.SetCheckAtNow();
    }

    private void OldDayRefresh()
    {
        shopCardManager.OldDayRefresh();
    }

    /// <summary>
    /// Forces the new-day refresh and resets the check time, whatever the clock says.
    /// </summary>
    public void CheatNextDay()
    {
        NewDayRefresh();
    }
}
