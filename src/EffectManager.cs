/*
 * Manages a fixed set of effect display slots, each a GameObject with an image and a duration
 * text, and updates them by index. Slots are reserved with GetEffectSpot and released with
 * ReturnEffectSpot. Showing and hiding a slot is separate from reserving it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour {

	public GameObject[] effectGOs;
	public Text[] effectDurationTexts;
	public Image[] effectImages;

	private bool[] availableEffectSpots;

	private void Start()
	{
		availableEffectSpots = new bool[effectGOs.Length];

		for(int i = 0; i < availableEffectSpots.Length; i++)
		{
			availableEffectSpots[i] = true;
		}
	}

	private int GetAvailableSpotIndex()
	{
		for(int i = 0; i < availableEffectSpots.Length; i++)
		{
			if(availableEffectSpots[i])
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the lowest free slot and marks it taken, or -1 when every slot is in use.
	/// </summary>
	public int GetEffectSpot()
	{
		int spot = GetAvailableSpotIndex();

		if(spot >= 0)
		{
			availableEffectSpots[spot] = false;
			return spot;
		}

		return -1;
	}

	public void ReturnEffectSpot(int index)
	{
		availableEffectSpots[index] = true;
	}

	public void ShowEffectSpot(int index)
	{
		effectGOs[index].SetActive(true);
	}

	public void HideEffectSpot(int index)
	{
		effectGOs[index].SetActive(false);
	}

	public void SetEffectImage(Sprite sprite, int index)
	{
		effectImages[index].sprite = sprite;
	}

	public void SetEffectSeconds(float seconds, int index)
	{
		// Seconds round up, so 0.2 shows as 1.
		effectDurationTexts[index].text = "" + Mathf.CeilToInt(seconds);
	}
}
