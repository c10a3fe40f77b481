using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of an upgrade screen: a value before and after the upgrade.
/// </summary>
public class UpgradeCardScreenProperty : MonoBehaviour
{
	public Text previousText;
	public Text nextText;
	public Animation anim;

	public void Show(bool animate, int previous, int next)
	{
		previousText.text = "" + previous;
		nextText.text = "" + next;
		gameObject.SetActive(true);

		if (animate)
			anim.Play();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
