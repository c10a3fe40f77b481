using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// One portrait choice of the profile screen. Its Toggle sits on the same object and calls
/// ToggleChanged.
/// </summary>
public class Portrait : MonoBehaviour
{
	public int ID;
	public Image portraitImage;

	public event Action<int> PortraitSelected;

	public void ToggleChanged(bool isOn)
	{
		if (isOn && PortraitSelected != null)
			PortraitSelected(ID);
	}

	#region UI Callbacks
	public void Tapped()
	{
		GetComponent<Toggle>().isOn = true;
	}
	#endregion
}
