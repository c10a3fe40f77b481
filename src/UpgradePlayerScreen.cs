/*
 * Plays the player's level-up screen. Show stores the old and new level and health, hides the
 * texts and starts EffectCoroutine, which reveals particles, then the name, level and health in
 * timed stages, and closes the screen at the end. Each wait runs to its maximum unless a tap
 * through ScreenTapped raises currentEffectStep past the stage number; after that, the remaining
 * waits in that stage end at their minimum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrivaVia.Lantelin;
using UnityEngine.UI;

public class UpgradePlayerScreen : MonoBehaviour
{
    public GameObject panel;

    [Header("Profile")]
    public Image profileImage;

    [Header("Properties")]
    public Text nameText;
    public UpgradeCardScreenProperty levelProperty;
    public UpgradeCardScreenProperty healthProperty;

    [Header("Effect")]
    public ParticleSystem particles1;
    public ParticleSystem particles2;
    public AudioSource sound1;
    public AudioSource sound2;

    int prevLevel;
    int nextLevel;
    int prevHP;
    int nextHP;

    public void Show(Sprite profile, int previousLevel, int nextLevel, int previousHP, int nextHP)
    {
        OverPanels.EnableOverPanel(true);

        this.prevLevel = previousLevel;
        this.nextLevel = nextLevel;
        this.prevHP = previousHP;
        this.nextHP = nextHP;

        profileImage.sprite = profile;

        nameText.text = Player.Profile.Name;

        nameText.enabled = false;
        levelProperty.Hide();
        healthProperty.Hide();

        panel.SetActive(true);

        StartCoroutine(EffectCoroutine());
    }

    public void Hide()
    {
        panel.SetActive(false);
        OverPanels.DisableOverPanel();
    }

    // Effect feature
    private int currentEffectStep;

    /// <summary>
    /// Example: a tap during stage 1 raises the step to 2, so the name, level and health appear 0.1
    /// s apart. The last wait then needs another tap or 100 s.
    /// </summary>
    IEnumerator EffectCoroutine()
    {
        currentEffectStep = 0;
        yield return WaitOrTap(0, 0.1f, 0.75f);
        particles1.Play();
        sound1.Play();
        yield return WaitOrTap(0, 0.1f, 0.3f);
        particles2.Play();
        sound2.Play();

        currentEffectStep = 1;
        yield return WaitOrTap(1, 0.1f, 0.5f);
        nameText.enabled = true;
        yield return WaitOrTap(1, 0.1f, 0.75f);
        levelProperty.Show(true, prevLevel, nextLevel);
        yield return WaitOrTap(1, 0.1f, 1f);
        healthProperty.Show(true, prevHP, nextHP);

        currentEffectStep = 2;
        yield return WaitOrTap(2, 0.2f, 100f);
        Hide();
    }

    /// <summary>
    /// Same timing rule as in ChestRewardScreen: yields each frame until minDelay has passed and
    /// either the step has moved past effectStep or maxDelay has passed, measured in real time.
    /// </summary>
    IEnumerator WaitOrTap(int effectStep, float minDelay, float maxDelay)
    {
        float timeStart = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - timeStart < minDelay
            || effectStep >= currentEffectStep && Time.realtimeSinceStartup - timeStart < maxDelay)
        {
            yield return 0;
        }
    }

    #region UI Callbacks
    /// <summary>
    /// Taps are counted even outside a wait; setting currentEffectStep at the start of each stage
    /// discards the extra ones.
    /// </summary>
    public void ScreenTapped()
    {
        currentEffectStep++;
    }
    #endregion
}
