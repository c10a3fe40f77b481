using UnityEngine;

/// <summary>
/// Dim background behind the main menu's modal screens, and the scene's access to the shared
/// screens. A plain on/off switch, not a counter: callers release it before the next screen takes
/// it.
/// </summary>
public class OverPanels : MonoBehaviour
{
	public static OverPanels Instance { get; private set; }

	public GameObject overPanel;
	[Tooltip("Also covers the top bar; used by the full screens.")]
	public GameObject overTopBarPanel;

	[Header("Screens")]
	public ChestRewardScreen chestRewardScreen;
	public OpenChestScreen openChestScreen;
	public UpgradeCardScreen upgradeCardScreen;

	public static ChestRewardScreen ChestRewardScreen { get { return Instance.chestRewardScreen; } }
	public static OpenChestScreen OpenChestScreen { get { return Instance.openChestScreen; } }
	public static UpgradeCardScreen UpgradeCardScreen { get { return Instance.upgradeCardScreen; } }

	void Awake()
	{
		Instance = this;
		overPanel.SetActive(false);
		overTopBarPanel.SetActive(false);
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public static void EnableOverPanel(bool overTopBar)
	{
		Instance.overPanel.SetActive(true);
		Instance.overTopBarPanel.SetActive(overTopBar);
	}

	public static void DisableOverPanel()
	{
		Instance.overPanel.SetActive(false);
		Instance.overTopBarPanel.SetActive(false);
	}
}
