using UnityEngine;

/// <summary>
/// The panel laid over the battle while a browser or dialog is open.
/// </summary>
public class BattleOverPanels : MonoBehaviour
{
	public GameObject overPanel;

	public void EnableOverPanel()
	{
		overPanel.SetActive(true);
	}

	public void DisableOverPanel()
	{
		overPanel.SetActive(false);
	}
}
