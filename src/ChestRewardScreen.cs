/*
 * Reveals a chest's rewards one at a time. Show fills the panel and starts Effect, which goes
 * through gold, then gems, then each card entry, counting down the remaining rewards on screen.
 * Between reveals, WaitOrTap holds the sequence until a tap raises currentEffectStep past the step
 * being waited on, or until 100 seconds pass. ScreenTapped shares this state with the coroutine:
 * while a card is animating (rewardCardStep), a tap finishes that animation; otherwise it advances
 * the step.
 */
using UnityEngine;
using System.Collections;
using BrivaVia.Lantelin;
using Stores;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChestRewardScreen : MonoBehaviour
{
    public GameObject panel;
    public RewardCard rewardCard;
    public Text rewardCountText;
    public Image chestImage;
	public Animation anim;
	public ParticleSystem tapParticles;
	public AudioSource tapParticlesAudio;
	public ParticleSystem chestParticles;

	private Chest chest;
    private int rewardCount;

    public void Show(Chest chest)
    {		
        OverPanels.EnableOverPanel(true);        

        this.chest = chest;
        chestImage.sprite = chest.Size.image;

        // The two extra rewards are the gold and gems reveals. For example, three card entries
        // give a count of 5, which reaches 0 after the last card.
        rewardCount = this.chest.CardsInChest.Count + 2;
        rewardCountText.text = "" + rewardCount;

        panel.SetActive(true);

		StartCoroutine(Effect());
    }

    void Hide()
    {
        rewardCard.gameObject.SetActive(false);

        panel.SetActive(false);

        OverPanels.DisableOverPanel();
    }

	// Effect feature
	private int currentEffectStep;
	/// <summary>
	/// True only while a RewardCard reveal is being awaited, so a tap then finishes the animation
	/// instead of ending the next wait.
	/// </summary>
	private bool rewardCardStep = false;

	IEnumerator Effect() {
		currentEffectStep = 0;
		yield return WaitOrTap(0, 0.1f, 100f);
		rewardCard.gameObject.SetActive(true);
		AudioManager.Instance.PlayDrawCard();
		rewardCount--;
		rewardCountText.text = "" + rewardCount;
		rewardCardStep = true;
		yield return rewardCard.ShowGold(chest.GoldInChest);
		rewardCardStep = false;
		rewardCard.ShowInfo();

		currentEffectStep = 1;
		yield return WaitOrTap(1, 0.1f, 100f);
		AudioManager.Instance.PlayDrawCard();
		rewardCount--;
		rewardCountText.text = "" + rewardCount;
		rewardCardStep = true;
		yield return rewardCard.ShowGems(chest.GemsInChest);
		rewardCardStep = false;
		rewardCard.ShowInfo();

		currentEffectStep = 2;
		yield return WaitOrTap(2, 0.1f, 100f);
		int cardIndex = 0;
		foreach (GainCardDefinition cardDef in chest.CardsInChest.Keys)
		{
			AudioManager.Instance.PlayDrawCard();
			rewardCount--;
			rewardCountText.text = "" + rewardCount;
			// Because the count also covers gold and gems, this stops the particles only when the
			// final card entry is drawn.
			if (rewardCount <= 0)
			{
				chestParticles.Stop();
			}

			rewardCardStep = true;
			yield return rewardCard.ShowGainCard(cardDef, chest.CardsInChest[cardDef]);
			rewardCardStep = false;
			rewardCard.ShowInfo();

			currentEffectStep = 3 + cardIndex;
			yield return WaitOrTap(3 + cardIndex, 0.1f, 100f);
			cardIndex++;
		}

		Hide();
	}

	/// <summary>
	/// Yields each frame while less than minDelay has passed, or while no tap has moved
	/// currentEffectStep beyond effectStep and maxDelay has not passed. realtimeSinceStartup keeps
	/// the timing independent of Time.timeScale. For example, a tap at 0.05 s during step 0 still
	/// ends the wait at 0.1 s.
	/// </summary>
	IEnumerator WaitOrTap(int effectStep, float minDelay, float maxDelay) {
		float timeStart = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - timeStart < minDelay
			|| effectStep >= currentEffectStep && Time.realtimeSinceStartup - timeStart < maxDelay)
		{
			yield return 0;
		}
	}

    #region UI Callbacks    
    public void ScreenTapped()
    {
        if (rewardCardStep)
        {
			rewardCard.FinishAnimationNow();
        }
        else
        {
			tapParticles.Play();
			tapParticlesAudio.Play();
			anim.Play();
			currentEffectStep++;
        }
    }
	#endregion
}
