/*
 * Holds the widgets of a gain card tile and recolors its progress bar between a normal and an
 * upgradable color, red and green by default, by setting the bar renderer's sprite color.
 */
using UnityEngine;
using UnityEngine.UI;
using EnergyBarToolkit;

public class GainCardUI : MonoBehaviour {

	public Text manaText;
	public Image image;
	public Text levelText;
	public EnergyBar progressBar;
	public FilledRendererUGUI progressBarUI;
	public Text progressText;
	public Button infoButton;
	public Text infoButtonText;
	public Button useButton;

	public Color progressBarColorNormal = Color.red, progressBarColorUpgradable = Color.green;

	public void SetProgrerssBarColorNormal()
	{
		SetProgrerssBarColor(progressBarColorNormal);
	}

	public void SetProgrerssBarColorUpgradable()
	{
		SetProgrerssBarColor(progressBarColorUpgradable);
	}

	private void SetProgrerssBarColor(Color barColor)
	{
		progressBarUI.spriteBarColor = barColor;
	}
}
