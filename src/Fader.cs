using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Kept across scenes. Steps chained as FadeIn(s).LoadLevel(name).FadeOut(s) are queued and run in
/// order over game time.
/// </summary>
public class Fader : MonoBehaviour
{
	public static Fader Instance { get; private set; }

	public Image fadeImage;

	Queue<IEnumerator> steps = new Queue<IEnumerator>();
	bool running;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Fades the screen to black.
	/// </summary>
	public Fader FadeIn(float seconds)
	{
		return Enqueue(Fade(0f, 1f, seconds));
	}

	public Fader LoadLevel(string sceneName)
	{
		return Enqueue(Load(sceneName));
	}

	/// <summary>
	/// Fades the black away.
	/// </summary>
	public Fader FadeOut(float seconds)
	{
		return Enqueue(Fade(1f, 0f, seconds));
	}

	Fader Enqueue(IEnumerator step)
	{
		steps.Enqueue(step);
		if (!running)
		{
			StartCoroutine(RunSteps());
		}
		return this;
	}

	IEnumerator RunSteps()
	{
		running = true;
		while (steps.Count > 0)
		{
			yield return StartCoroutine(steps.Dequeue());
		}
		running = false;
	}

	IEnumerator Fade(float from, float to, float seconds)
	{
		float t = 0f;
		while (t < seconds)
		{
			SetAlpha(Mathf.Lerp(from, to, t / seconds));
			yield return null;
			t += Services.GameTime.tpf;
		}
		SetAlpha(to);
	}

	IEnumerator Load(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
		// The scene is built at the end of the frame.
		yield return null;
	}

	void SetAlpha(float alpha)
	{
		Color color = fadeImage.color;
		color.a = alpha;
		fadeImage.color = color;
	}
}
