/*
 * Pages through one info panel per distinct enemy type in the current adventure's enemy pack,
 * opening on a requested enemy. The panels are built once, on the first Show. Show pauses battle
 * time and enables the over-panel, and Hide undoes both.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDescription : MonoBehaviour {

	public GameObject panel;
	public ItemContainer container;
	public EnemyInfo enemyInfoPrefab;

	private List<EnemyDefinition> enemyTypes;

	private bool initialized = false;

	private void Initialize()
	{
		if(initialized == false)
		{
			initialized = true;
			
			CreateEnemyInfos();
		}
	}

	public void Show()
	{
		Show (null);
	}

	public void Show(EnemyDefinition enemyToShow)
	{
		Initialize();

		// A null or unknown enemy opens the first page.
		container.GoToItem(GetEnemyIndex(enemyToShow));

		BattleManager.Instance.overPanels.EnableOverPanel();
		panel.SetActive(true);
		Services.BattleTime.Pause = true;
	}

	public void Hide()
	{
		BattleManager.Instance.overPanels.DisableOverPanel();
		panel.SetActive(false);
		Services.BattleTime.Pause = false;
	}

	private int GetEnemyIndex(EnemyDefinition enemyDef)
	{
		if(enemyDef == null)
		{
			return 0;
		}

		for(int i = 0; i < enemyTypes.Count; i++)
		{
			if(enemyTypes[i] == enemyDef)
			{
				return i;
			}
		}

		return 0;
	}

	private void FillEnemyTypes()
	{
		enemyTypes = new List<EnemyDefinition>();

		for(int i = 0; i < Player.Adventure.EnemyPack.enemies.Length; i++)
		{
			EnemyDefinition def = Player.Adventure.EnemyPack.enemies[i];

			// Nulls and repeats are skipped, so each enemy type gets one page, in order of first
			// appearance.
			if(def != null && enemyTypes.Contains(def) == false)
			{
				enemyTypes.Add(def);
			}
		}
	}

	private void CreateEnemyInfos()
	{
		FillEnemyTypes();

		float x = 0f;
		foreach(EnemyDefinition def in enemyTypes)
		{
			EnemyInfo newEnemyInfo = Instantiate(enemyInfoPrefab) as EnemyInfo;

			newEnemyInfo.Definition = def;

			newEnemyInfo.transform.SetParent(container.transform);
			newEnemyInfo.transform.localPosition = new Vector3(x, 0f, 0f);

			// Pages sit 700 units apart along x and are added to the container in enemyTypes
			// order, so a list index equals its page index.
			x += 700f;
			container.items.Add(newEnemyInfo.transform);
		}
	}

}
