/*
 * Fills an enemy info page from its definition each time Definition is assigned. It sets the name,
 * the image (mirrored when flipImage is set), the description, the hp and damage values, each
 * written to a top and a bottom text, and one indicator per ability flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfo : MonoBehaviour {

	public Text enemyNameText;
	public Image enemyImage;
	public Text enemyDescriptionText;
	public Text hpTextTop, hpTextBottom, dmgTextTop, dmgTextBottom;
	public GameObject abilityGO_heal, abilityGO_bloodlust, abilityGO_fireball, abilityGO_spawnsMinions;

	private EnemyDefinition definition;

	public EnemyDefinition Definition
	{
		get
		{
			return definition;
		}
		
		set
		{
			definition = value;

			Refresh();
		}
	}

	private void Refresh()
	{
		enemyNameText.text = Definition.name;

		enemyImage.sprite = Definition.image;
		// A negative x scale mirrors the sprite horizontally.
		enemyImage.transform.localScale = Definition.flipImage ? new Vector3(-1f, 1f, 1f) : Vector3.one;

		enemyDescriptionText.text = Definition.description;

		hpTextTop.text = "" + Definition.hp;
		hpTextBottom.text = "" + Definition.hp;
		dmgTextTop.text = "" + Definition.dmg;
		dmgTextBottom.text = "" + Definition.dmg;

		abilityGO_heal.SetActive(Definition.hasAbilityHeal);
		abilityGO_bloodlust.SetActive(Definition.hasAbilityBloodlust);
		abilityGO_fireball.SetActive(Definition.hasAbilityFireball);
		abilityGO_spawnsMinions.SetActive(Definition.hasAbilitySpawn);
	}
}
