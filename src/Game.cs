/*
 * Stores typed values in PlayerPrefs under string keys. Int, float and string use PlayerPrefs' own
 * types, bool is stored as 1 or 0, and any other type is stored as System.Text.Json text. Save and
 * Load must use the same T for a key, because Load picks the PlayerPrefs getter from T alone.
 */
using System;
using System.Text.Json;
using UnityEngine;

namespace BrivaVia.Lantelin.Saver
{
	/// <summary>
	/// Typed saves over PlayerPrefs: int, float, string and bool natively, anything else as JSON text.
	/// </summary>
	public static class Game
	{
		public static void Save<T>(T value, string key)
		{
			// Boxing lets the type patterns choose the branch. A null value matches none of them
			// and falls to the default branch.
			object boxed = value;
			switch (boxed)
			{
				case int i:
					PlayerPrefs.SetInt(key, i);
					break;
				case bool b:
					PlayerPrefs.SetInt(key, b ? 1 : 0);
					break;
				case float f:
					PlayerPrefs.SetFloat(key, f);
					break;
				case string s:
					PlayerPrefs.SetString(key, s);
					break;
				default:
					PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
					break;
			}
		}

		/// <summary>
		/// A missing key gives default(T).
		/// </summary>
		public static T Load<T>(string key)
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return default(T);
			}
			Type type = typeof(T);
			if (type == typeof(int))
			{
				// The double cast through object turns the known int into T, a conversion the
				// compiler cannot make directly.
				return (T)(object)PlayerPrefs.GetInt(key);
			}
			if (type == typeof(bool))
			{
				// Any nonzero stored int reads as true.
				return (T)(object)(PlayerPrefs.GetInt(key) != 0);
			}
			if (type == typeof(float))
			{
				return (T)(object)PlayerPrefs.GetFloat(key);
			}
			if (type == typeof(string))
			{
				return (T)(object)PlayerPrefs.GetString(key);
			}
			return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key));
		}

		public static bool Exists(string key)
		{
			return PlayerPrefs.HasKey(key);
		}
	}
}
