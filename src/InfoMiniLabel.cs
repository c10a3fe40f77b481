/*
 * Takes a text label from a FastPool, sets its text and color, restarts its show animation and
 * parents it to the given transform, keeping its local layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoMiniLabel : MonoBehaviour {

	public static int poolID = 9518;

	public Text text;
	public Animator anim;

	public static void Show(string textToShow, Color color, Transform parent)
	{
		InfoMiniLabel label = FastPoolManager.GetPool(poolID, null, false).FastInstantiate<InfoMiniLabel>(null);
		label.ShowMe(textToShow, color);
		label.transform.SetParent(parent, false);
	}

	private void ShowMe(string textToShow, Color color)
	{
		text.text = textToShow;
		text.color = color;
		anim.Play("Show", -1, 0f);
	}

}
