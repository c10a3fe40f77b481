using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mana grows with battle time up to maxMana once the battle starts; cards spend it.
/// </summary>
public class ManaManager : MonoBehaviour
{
	public Text manaText;
	public EnergyBar manaBar;
	public float maxMana = 10f;
	public float manaPerSecond = 1f;

	bool recharging;

	public float Mana { get; private set; }

	public void StartManaRecharging()
	{
		recharging = true;

		Refresh();
	}

	public bool CanSpend(int cost)
	{
		return Mana >= cost;
	}

	public void Spend(int cost)
	{
		Mana -= cost;

		Refresh();
	}

	void Update()
	{
		if(recharging && Mana < maxMana)
		{
			Mana = Mathf.Min(maxMana, Mana + manaPerSecond * Services.BattleTime.tpf);

			Refresh();
		}
	}

	/// <summary>
	/// The text shows whole mana points; the bar shows percent of the maximum.
	/// </summary>
	void Refresh()
	{
		manaText.text = "" + Mathf.FloorToInt(Mana);

		manaBar.valueMin = 0;
		manaBar.valueMax = 100;
		manaBar.valueCurrent = Mathf.RoundToInt(100f * Mana / maxMana);
	}
}
