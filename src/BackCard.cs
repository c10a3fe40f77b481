/*
 * Drives the back face of a card: it shows or hides a lock overlay and swaps the badge sprite,
 * resizing the badge to fit whichever sprite is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BackCard : MonoBehaviour {

	public Image badge;
	public Sprite gainBadge, encounterBadge;
	public GameObject lockGO;

	public void ShowLock()
	{
		lockGO.SetActive(true);
	}

	public void HideLock()
	{
		lockGO.SetActive(false);
	}

	public void UseGainBadge()
	{
		badge.sprite = gainBadge;
		badge.rectTransform.sizeDelta = new Vector2(115f, 110f);
	}

	public void UseEncounterBadge()
	{
		badge.sprite = encounterBadge;
		badge.rectTransform.sizeDelta = new Vector2(162f, 120f);
	}
}
