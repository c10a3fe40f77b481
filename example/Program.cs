// The host's part: what the Unity player does. Loads the data, builds the scenes, runs frames and takes taps
// from standard input, one command a line: tap OBJECT METHOD [ARGS], wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		int savesArg = Array.IndexOf(args, "--saves");
		string saves = savesArg >= 0 && savesArg + 1 < args.Length ? args[savesArg + 1]
			: Environment.GetEnvironmentVariable("CARDGAME_SAVES") ?? Path.Combine(AppContext.BaseDirectory, "saves");
		Host.Boot(Path.Combine(saves, "playerprefs.json"));

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					case "quit": return;
					case "show": Console.Write(Host.Show()); break;
					case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
					case "tap": Host.Tap(words[1], words[2], words.Skip(3).ToArray()); break;
					default: Console.WriteLine("Commands: tap OBJECT METHOD [ARGS] | wait SECONDS | show | quit"); break;
				}
			}
			catch (Exception e) when (!(e is OutOfMemoryException))
			{
				Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException.Message : e.Message));
			}
		}
	}
}

public static partial class Host
{
	/// <summary>
	/// Calls a public handler on a component of the active object with that name, as a button would, within a
	/// frame.
	/// </summary>
	public static void Tap(string objectName, string method, params string[] args)
	{
		GameObject go = GameObject.Find(objectName) ?? throw new ArgumentException("no active object named " + objectName);
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			if (Greyed(c, m)) throw new InvalidOperationException(objectName + " " + method + ": not interactable");
			object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Exception error = null;
			Engine.Step(Engine.FrameStep, () =>
			{
				try { m.Invoke(c, values); }
				catch (TargetInvocationException e) { error = e.InnerException; }
			});
			if (error != null) throw error;
			return;
		}
		throw new ArgumentException(objectName + " has no handler " + method + " taking " + args.Length + " arguments");
	}

	/// <summary>
	/// A control that is not interactable takes no tap, as Unity's event system sends it none: a toggle that is not
	/// interactable, or a handler that only buttons which are not interactable call.
	/// </summary>
	static bool Greyed(Component c, MethodInfo m)
	{
		if (c is Selectable control) return !control.interactable;
		Button[] callers = Engine.GameObjects.SelectMany(g => g.GetComponents<Button>()).Where(b => Enumerable.Range(0, b.onClick.GetPersistentEventCount())
			.Any(i => b.onClick.GetPersistentTarget(i) == c && b.onClick.GetPersistentMethodName(i) == m.Name)).ToArray();
		return callers.Length > 0 && callers.All(b => !b.interactable);
	}

	/// <summary>
	/// Each active object of the game's own with its path and the visible texts below it (down to the next such object).
	/// </summary>
	public static string Show()
	{
		var output = new System.Text.StringBuilder();
		foreach (GameObject go in Engine.GameObjects.Where(g => g.activeInHierarchy && IsOwn(g)))
		{
			string[] texts = Texts(go.transform).ToArray();
			if (texts.Length == 0) continue;
			string path = go.name;
			for (Transform p = go.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
			output.AppendLine(path + ": " + string.Join(" | ", texts));
		}
		return output.ToString();
	}

	static bool IsOwn(GameObject go)
	{
		return go.GetComponents<Component>().Any(c => c.GetType().Assembly == typeof(Player).Assembly);
	}

	static IEnumerable<string> Texts(Transform t)
	{
		foreach (Text text in t.GetComponents<Text>().Where(x => x.enabled && !string.IsNullOrEmpty(x.text))) yield return text.text;
		foreach (Toggle toggle in t.GetComponents<Toggle>().Where(x => x.isOn)) yield return "[x] " + t.name;
		foreach (Transform child in t)
		{
			if (!child.gameObject.activeSelf || IsOwn(child.gameObject)) continue;
			foreach (string text in Texts(child)) yield return text;
		}
	}
}
