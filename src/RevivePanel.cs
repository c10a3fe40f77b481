using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Offers a revive for gems or, when offered, for a watched ad; dies when the countdown ends. The
/// countdown runs on unscaled time, since battle time is paused meanwhile. Each way out hides the
/// panel and calls back once.
/// </summary>
public class RevivePanel : MonoBehaviour
{
	public GameObject panel;
	public Text priceText;
	public Text timeText;
	public GameObject adButton;

	int price;
	bool adOffered;
	float secondsLeft;
	Action<bool> onRevive;
	Action onDie;

	public void Show(int gemsPrice, bool adOffered, Action<bool> onRevive, Action onDie, float seconds)
	{
		price = gemsPrice;
		this.adOffered = adOffered;
		this.onRevive = onRevive;
		this.onDie = onDie;
		secondsLeft = seconds;
		
		priceText.text = "" + gemsPrice;
		timeText.text = "" + Mathf.CeilToInt(seconds);
		adButton.SetActive(adOffered);
		panel.SetActive(true);
	}

	void Update()
	{
		if (panel.activeSelf)
		{
			secondsLeft -= Time.unscaledDeltaTime;
			timeText.text = "" + Mathf.CeilToInt(Mathf.Max(secondsLeft, 0f));
			
			if (secondsLeft <= 0f)
			{
				Die();
			}
		}
	}

	public void GemsTapped()
	{
		if (panel.activeSelf && BrivaVia.Lantelin.Currency.Gems.Amount >= price)
		{
			BrivaVia.Lantelin.Currency.Gems.Amount -= price;
			Revive(true);
		}
	}

	public void AdTapped()
	{
		if (panel.activeSelf && adOffered)
		{
			Advertisement.Show(string.Empty, new ShowOptions { resultCallback = AdWatched });
		}
	}

	void AdWatched(ShowResult result)
	{
		if (panel.activeSelf && result == ShowResult.Finished)
		{
			Revive(false);
		}
	}

	public void DieTapped()
	{
		if (panel.activeSelf)
		{
			Die();
		}
	}

	void Revive(bool usedGems)
	{
		Action<bool> callback = onRevive;
		Close();
		callback(usedGems);
	}

	void Die()
	{
		Action callback = onDie;
		Close();
		callback();
	}

	void Close()
	{
		panel.SetActive(false);
		onRevive = null;
		onDie = null;
	}
}
