/*
 * Keeps the music and sound settings in Player.Options in step with two toggles, and applies them
 * by moving the audio mixer to one of four snapshots, one for each on/off pair. It also grants the
 * reward for a redeemed code, chosen by a numeric reward type: gems, gold, an opened chest of one
 * of four sizes, re-enabling the starter pack, or the chest booster.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using BrivaVia.Lantelin;
using UnityEngine.Audio;

public class OptionsScreen : MonoBehaviour
{
    public Toggle musicToggle;
    public Toggle soundToggle;

    /// <summary>
    /// The names give the music state first and the sound state second; for example, onoff means
    /// music on and sounds off.
    /// </summary>
    public AudioMixerSnapshot onon;
    public AudioMixerSnapshot offoff;
    public AudioMixerSnapshot onoff;
    public AudioMixerSnapshot offon;

    void Start()
    {
        musicToggle.isOn = Player.Options.MusicOn;
        soundToggle.isOn = Player.Options.SoundsOn;

        // Applied at start so the mixer matches the saved settings before any toggle changes.
        ApplySnapshot();
    }

    public void MusicChanged(bool value)
    {
        Player.Options.MusicOn = value;
        ApplySnapshot();
    }

    public void SoundsChanged(bool value)
    {
        Player.Options.SoundsOn = value;
        ApplySnapshot();
    }

    private void ApplySnapshot()
    {
        // Picks a snapshot from both flags; MusicOn true with SoundsOn false selects onoff. Each
        // transition takes 0.1 seconds.
        if (Player.Options.MusicOn)
        {
            if (Player.Options.SoundsOn)
            {
                onon.TransitionTo(0.1f);
            }
            else
            {
                onoff.TransitionTo(0.1f);
            }
        }
        else
        {
            if (Player.Options.SoundsOn)
            {
                offon.TransitionTo(0.1f);
            }
            else
            {
                offoff.TransitionTo(0.1f);
            }
        }
    }

    /// <summary>
    /// Types 0 and 1 add rewardAmount to gems or gold and log it. Types 2 to 5 create a chest of
    /// size 0 to 3 for the highest quest, open it and show the reward screen. Type 6 re-enables the
    /// starter pack offer and type 7 sets the chest booster flag. Any other value does nothing and
    /// plays no sound.
    /// </summary>
    public void RewardRedeemableCode(int rewardType, int rewardAmount)
    {
        switch (rewardType)
        {
            case 0:
                Currency.Gems.Amount += rewardAmount;
                AudioManager.Instance.PlayEventCodeRedeemed();
                Analytics.CustomEvent("Gems.Source.Redeem", new System.Collections.Generic.Dictionary<string, object> { { "Amount", rewardAmount } });
                break;

            case 1:
                Currency.Gold.Amount += rewardAmount;
                AudioManager.Instance.PlayEventCodeRedeemed();
                Analytics.CustomEvent("Gold.Source.Redeem", new System.Collections.Generic.Dictionary<string, object> { { "Amount", rewardAmount } });
                break;

            case 2:
                Chest c1 = ChestFactory.Instance.CreateChest(0, Player.Quests.HighestQuestNumber);
                c1.OpenChest();
                OverPanels.ChestRewardScreen.Show(c1);
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;

            case 3:
                Chest c2 = ChestFactory.Instance.CreateChest(1, Player.Quests.HighestQuestNumber);
                c2.OpenChest();
                OverPanels.ChestRewardScreen.Show(c2);
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;

            case 4:
                Chest c3 = ChestFactory.Instance.CreateChest(2, Player.Quests.HighestQuestNumber);
                c3.OpenChest();
                OverPanels.ChestRewardScreen.Show(c3);
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;

            case 5:
                Chest c4 = ChestFactory.Instance.CreateChest(3, Player.Quests.HighestQuestNumber);
                c4.OpenChest();
                OverPanels.ChestRewardScreen.Show(c4);
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;

            case 6:
                MMManager.Instance.shopScreen.shopStarterPack.ReenableMissedStartedPack();
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;

            case 7:
                // ShopChestPanel reads this flag to scale the card ranges it shows by 1.5.
                Player.Profile.ChestBoosterBought = true;
                AudioManager.Instance.PlayEventCodeRedeemed();
                break;
        }
    }
}
