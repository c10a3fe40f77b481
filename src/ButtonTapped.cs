/*
 * Forwards UI tap events to the shared AudioManager, with a normal and a light button sound.
 */
using UnityEngine;

public class ButtonTapped : MonoBehaviour {

	public void Tapped()
	{
		AudioManager.Instance.PlayButtonTapped();
	}

	public void TappedLight()
	{
		AudioManager.Instance.PlayButtonTappedLight();
	}

}
