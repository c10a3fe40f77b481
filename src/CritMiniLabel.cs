/*
 * Takes a crit label from a FastPool, restarts its show animation and sound, and parents it to the
 * given transform, keeping its local layout.
 */
using UnityEngine;

public class CritMiniLabel : MonoBehaviour {

	public static int poolID = 4659;

	public Animator anim;
	public AudioSource audio;

	public static void Show(Transform parent)
	{
		CritMiniLabel label = FastPoolManager.GetPool(poolID, null, false).FastInstantiate<CritMiniLabel>(null);
		label.ShowMe();
		label.transform.SetParent(parent, false);

	}

	private void ShowMe()
	{
		anim.Play("Show", -1, 0f);
		audio.Play();
	}
}
