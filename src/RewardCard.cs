/*
 * Plays a card-flip reveal for one reward: a gain card with its count, gold, or gems. Each Show
 * coroutine sets the front content and then yields to ShowAnim, which plays the animation and
 * waits frame by frame until AnimationFinished sets the finished flag. AnimationStarted, FlipNow,
 * ShowInfo and AnimationFinished are public steps run during the animation. FinishAnimationNow
 * skips ahead by flipping at once and moving the clip near its end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BrivaVia.Lantelin;

public class RewardCard : MonoBehaviour
{
    public GameObject backSide;
    public GameObject frontSide;

    public GameObject cardGO;
    public GameObject goldGO;
    public GameObject gemsGO;

    public Image cardImage;
    public Text manaCost;
    public GameObject manaGO;
    public Text nameText;
    public Text countText;

    public Animation anim;
    public ParticleSystem flipParticles;
    public AudioSource flipParticlesAudio;

    /// <summary>
    /// Cleared when an animation is played and set by AnimationFinished; ShowAnim waits until it is
    /// set.
    /// </summary>
    private bool finished;
    /// <summary>
    /// Makes FlipNow act once per reveal, so the particles and sound do not repeat when both the
    /// animation and FinishAnimationNow call it.
    /// </summary>
    private bool flipped;

    public IEnumerator ShowGainCard(GainCardDefinition card, int amount)
    {
        cardGO.SetActive(true);
        goldGO.SetActive(false);
        gemsGO.SetActive(false);

        nameText.text = card.name;
        countText.text = "x" + amount;
        cardImage.sprite = card.image;
        manaCost.text = string.Empty + card.manaCost;
        manaGO.SetActive(true);

        yield return ShowAnim();
    }

    public IEnumerator ShowGold(int amount)
    {
        cardGO.SetActive(false);
        goldGO.SetActive(true);
        gemsGO.SetActive(false);

        nameText.text = "金";
        countText.text = "+" + amount;
        manaGO.SetActive(false);

        yield return ShowAnim();
    }

    public IEnumerator ShowGems(int amount)
    {
        cardGO.SetActive(false);
        goldGO.SetActive(false);
        gemsGO.SetActive(true);

        nameText.text = "宝石";
        countText.text = "+" + amount;
        manaGO.SetActive(false);

        yield return ShowAnim();
    }

    private IEnumerator ShowAnim()
    {
        anim.Play();
        // Reset after Play, so the loop ends only when AnimationFinished runs, checked once per
        // frame.
        finished = false;

        while (!finished)
        {
            yield return 0;
        }
    }

    public void AnimationStarted()
    {
        // Resets the flip guard so each new reveal can flip once.
        flipped = false;

        backSide.SetActive(true);
        frontSide.SetActive(false);

        nameText.gameObject.SetActive(false);
        countText.gameObject.SetActive(false);
    }

    public void FlipNow()
    {
        if (!flipped)
        {
            backSide.SetActive(false);
            frontSide.SetActive(true);
            flipParticles.Play();
            flipParticlesAudio.Play();
            flipped = true;
        }
    }

    public void AnimationFinished()
    {
        finished = true;
    }

    public void FinishAnimationNow()
    {
        FlipNow();
        // Jumps to 95% of the clip instead of stopping it; a 2-second clip resumes at 1.9 seconds,
        // so the last part still plays.
        anim["RewardCardShow"].normalizedTime = 0.95f;
    }

    public void ShowInfo()
    {
        nameText.gameObject.SetActive(true);
        countText.gameObject.SetActive(true);
    }
}
