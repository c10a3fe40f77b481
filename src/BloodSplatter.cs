/*
 * Flashes a blood overlay whenever the adventure avatar's health changes, with the overlay's
 * strength and fade time scaled by how low health is. Start subscribes to the event and hides the
 * image. HealthChanged picks the parameters and enables the component, and Update fades the alpha
 * to zero before disabling itself again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodSplatter : MonoBehaviour {

	public Image bloodImage;
	public Sprite lessBloodSprite, moreBloodSprite;

	private float t;
	private float duration = 0.1f;
	private float startingAlpha = 1f;
	
	private void Start()
	{
		Player.AdventureAvatar.HealthChanged += HealthChanged;
		
		// Keeping the component disabled stops Update from running until a health change arrives.
		this.enabled = false;
		bloodImage.enabled = false;
		bloodImage.color = new Color(1f, 1f, 1f, 0f);
	}
	
	private void OnDestroy()
	{
		if(Player.AdventureAvatar != null)
		{
			Player.AdventureAvatar.HealthChanged -= HealthChanged;
		}
	}
	
	private void HealthChanged(int oldValue, int hp)
	{	
		ShowBlood((float)hp / (float)Player.AdventureAvatar.MaxHealth);
	}

	private void ShowBlood(float healthRatio)
	{
		startingAlpha = GetStartingAlpha(healthRatio);
		duration = GetDuration(healthRatio);

		bloodImage.sprite = Random.value > 0.5f ? lessBloodSprite : moreBloodSprite;

		bloodImage.transform.localRotation = Random.value > 0.5f ? Quaternion.identity : Quaternion.Euler(0f, 0f, 180f);

		t = 0f;
		this.enabled = true;
		bloodImage.enabled = true;
	}
	
	private void Update()
	{
		// t runs from 0 to 1 over duration seconds of game time.
		t += Services.GameTime.tpf / duration;
		float alpha = Mathf.Lerp(startingAlpha, 0f, t);
		bloodImage.color = new Color(1f, 1f, 1f, alpha);

		if(t >= 1f)
		{
			bloodImage.enabled = false;
			this.enabled = false;
		}
	}

	private float GetStartingAlpha(float healthRatio)
	{
		float t;

		if(healthRatio > 0.8f)
		{
			t = 0f;
		}
		else if(healthRatio < 0.3f)
		{
			t = 1f;
		}
		else // between 0.3 & 0.8
		{
			// Linear map where ratio 0.8 gives 0 and 0.3 gives 1; for example 0.55 gives 1 -
			// 0.25/0.5 = 0.5 starting alpha.
			t = 1f - (healthRatio - 0.3f) / 0.5f;
		}

		return Mathf.Lerp(0f, 1f, t);
	}

	private float GetDuration(float healthRatio)
	{
		// Below half health the fade lengthens: ratio 0.25 gives t = (1 - 0.25 - 0.5)/0.5 = 0.5,
		// so 1.25 seconds; at or above 0.5 it lasts 0.5 seconds.
		float t = healthRatio >= 0.5f ? 0f : (1f - healthRatio - 0.5f) / 0.5f;

		return Mathf.Lerp(0.5f, 2f, t);
	}

}
