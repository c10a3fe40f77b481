/*
 * UI view for a single chest slot. Setting Chest redraws the slot in one of four layouts: empty,
 * locked, counting down, or ready to open. While the chest counts down, a coroutine updates the
 * timer and gem price every second. It calls Refresh once the chest is ready or removed, which
 * switches the layout. Taps are forwarded as SlotTappedEvent carrying SlotIndex, and the listener
 * handles what happens to the chest.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using BrivaVia.Lantelin.Currency;
using BrivaVia.Lantelin;

public class ChestSlot : MonoBehaviour {

    public Button button;
    public Image background;
    public Image chestImage;
    public Text lockedTimeText;
    public Text hoursText;
    public Text questPriceText;
    public GameObject gemsIcon;
    public Text openNowText;
    public Text emptySlotText;
    public ParticleSystem filledParticles;
    public AudioSource filledAudio;
    public Color notReadyBckColor = Color.white;
    public Color readyBckColor = Color.green;

    /// <summary>
    /// Backing field; assign through Chest so the display stays in sync.
    /// </summary>
    Chest chest;

    public event Action<int> SlotTappedEvent;

    public int SlotIndex { get; set; }

    public Chest Chest { 
        get { 
            return chest;
        }
        set {
            chest = value;
            Refresh();
        }
    }

    public void Refresh() {
        if (Chest == null) {
            RefreshEmpty();
        } else {
            RefreshChest();
        }
    }

    /// <summary>
    /// Every element is toggled explicitly, since the slot may previously have shown a chest.
    /// </summary>
    void RefreshEmpty() {
        background.color = notReadyBckColor;
        chestImage.gameObject.SetActive(false);
        lockedTimeText.gameObject.SetActive(false);
        hoursText.gameObject.SetActive(false);
        questPriceText.gameObject.SetActive(false);
        openNowText.gameObject.SetActive(false);
        emptySlotText.gameObject.SetActive(true);
        gemsIcon.SetActive(false);
    }

    void RefreshChest() {
        chestImage.gameObject.SetActive(true);
        chestImage.sprite = Chest.Size.image;
        emptySlotText.gameObject.SetActive(false);
        if (Chest.IsOpening) {
            RefreshOpeningChest();
        } else {
            RefreshLockedChest();
        }
    }

    void RefreshLockedChest() {
        background.color = notReadyBckColor;
        lockedTimeText.gameObject.SetActive(true);
        // A locked chest shows a fixed label, its duration in hours and the quest number from its
        // quest definition.
        lockedTimeText.text = "上锁";
        hoursText.gameObject.SetActive(true);
        hoursText.text = Chest.Size.hoursToOpen + "h";
        questPriceText.gameObject.SetActive(true);
        questPriceText.text = "任务 " + Chest.Questicity.questNumber;
        gemsIcon.SetActive(false);
        openNowText.gameObject.SetActive(false);
    }

    void RefreshOpeningChest() {
        if (Chest.IsOpen) {
            RefreshOpenChest();
        } else {
            RefreshStillOpeningChest();
        }
    }

    void RefreshOpenChest() {
        background.color = readyBckColor;
        lockedTimeText.gameObject.SetActive(false);
        hoursText.gameObject.SetActive(false);
        questPriceText.gameObject.SetActive(true);
        questPriceText.text = "Open";
        gemsIcon.SetActive(false);
        openNowText.gameObject.SetActive(false);
    }

    void RefreshStillOpeningChest() {
        background.color = notReadyBckColor;
        lockedTimeText.gameObject.SetActive(true);
        lockedTimeText.text = Utils.GetFormattedTime(Chest.GetSecondsToOpen);
        hoursText.gameObject.SetActive(false);
        questPriceText.gameObject.SetActive(true);
        // Shows the current gem cost to skip the wait, next to the gems icon.
        questPriceText.text = string.Empty + Chest.GetGemsToOpenNow;
        gemsIcon.SetActive(true);
        openNowText.gameObject.SetActive(true);
        StartCoroutine(RefreshEachSecond());
    }

    IEnumerator RefreshEachSecond() {
        // The first update comes a second later because the text was just set. The loop ends when
        // the chest is cleared, stops opening, or reaches zero seconds.
        yield return new WaitForSeconds(1);
        while (Chest != null && Chest.IsOpening && !Chest.IsOpen) {
            lockedTimeText.text = Utils.GetFormattedTime(Chest.GetSecondsToOpen);
            questPriceText.text = string.Empty + Chest.GetGemsToOpenNow;
            yield return new WaitForSeconds(1);
        }
        // Redraws for the new state, for example the ready layout with readyBckColor.
        Refresh();
    }

    public void SlotTapped() {
        // The null check skips the call when nothing has subscribed.
        if (SlotTappedEvent != null) {
            SlotTappedEvent(SlotIndex);
        }
    }

    /// <summary>
    /// Plays both the particles and the sound; callers decide when a slot counts as filled.
    /// </summary>
    public void PlayFilledEffect() {
        filledParticles.Play();
        filledAudio.Play();
    }
}
