/*
 * Lets the player pick a portrait and edit their name. Start subscribes to every Portrait under
 * portraitGrid, so it must run before Show, which uses that array. Show loads the given sprites
 * and the current profile into the panel. Hide writes the last selected portrait index and the
 * name field back to Player.Profile, then runs the callback passed to Show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ProfileScreen : MonoBehaviour
{
    public GameObject panel;
    public Transform portraitGrid;
    private Portrait[] portraits;
    public InputField nameField;

    /// <summary>
    /// Holds the id from the last PortraitSelected call; Hide saves it as it stands.
    /// </summary>
    private int lastPortraitSelected;
    System.Action onHideAction;

    private void Start()
    {
        portraits = portraitGrid.GetComponentsInChildren<Portrait>();
        for (int i = 0; i < portraits.Length; i++)
        {
            portraits[i].PortraitSelected += PortraitSelected;
        }
    }

    public void Show(Sprite[] portraitSprites, Action OnHideAction)
    {
        onHideAction = OnHideAction;

        OverPanels.EnableOverPanel(true);
        InitializeProtraits(portraitSprites);
        InitializeName();
        panel.SetActive(true);
    }

    public void Hide()
    {
        OverPanels.DisableOverPanel();

        Player.Profile.ProfileImageIndex = lastPortraitSelected;
        Player.Profile.Name = nameField.text;
        panel.SetActive(false);

        if (onHideAction != null)
            onHideAction();
    }

    private void InitializeProtraits(Sprite[] portraitSprites)
    {
        for (int i = 0; i < portraits.Length; i++)
        {
            // Portrait ids match sprite indexes, and slots with no matching sprite are hidden; 6
            // portraits with 4 sprites leaves ids 0 to 3 visible.
            if (i < portraitSprites.Length)
            {
                portraits[i].gameObject.SetActive(true);
                portraits[i].ID = i;
                portraits[i].portraitImage.sprite = portraitSprites[i];
            }
            else
                portraits[i].gameObject.SetActive(false);
        }

        // The saved index must be below portraits.Length, or this indexing throws.
        portraits[Player.Profile.ProfileImageIndex].GetComponent<Toggle>().isOn = true;
    }

    private void PortraitSelected(int id)
    {
        lastPortraitSelected = id;
    }

    private void InitializeName()
    {
        nameField.text = Player.Profile.Name;
    }
}
