// The host's part: loads the game's data file (src/Data/game.json) into ScriptableObjects and AI objects,
// as the Unity editor would have them in its assets. References between assets are by asset name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loading runs in two passes. First every asset is created and registered under its "$name", then
/// the fields are filled, so a field may name an asset that appears later in the file.
/// </summary>
public class GameData
{
	/// <summary>
	/// Keyed by each asset's "$name"; a name that appears twice makes Dictionary.Add throw while
	/// the file is loading.
	/// </summary>
	readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
	/// <summary>
	/// Each entry is built with declared type object, so its JSON needs a "$type"; without one it
	/// becomes a bare object, and any field in it makes Fill throw.
	/// </summary>
	public readonly Dictionary<string, object> AIs = new Dictionary<string, object>();
	public readonly JsonElement Root;

	public GameData(string file)
	{
		Root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
		// Holds each asset with its JSON until every asset is registered, so that references can
		// be resolved in the second pass.
		var pending = new List<KeyValuePair<Object, JsonElement>>();
		foreach (JsonProperty type in Root.GetProperty("assets").EnumerateObject())
		{
			foreach (JsonElement item in type.Value.EnumerateArray())
			{
				// The property name under "assets" gives the ScriptableObject type of every item
				// in its array.
				var asset = ScriptableObject.CreateInstance(FindType(type.Name));
				asset.name = item.GetProperty("$name").GetString();
				assets.Add(asset.name, asset);
				pending.Add(new KeyValuePair<Object, JsonElement>(asset, item));
			}
		}
		// Every name is in assets by now, so Build can resolve an asset reference regardless of
		// file order.
		foreach (var p in pending) Fill(p.Key, p.Value);
		foreach (JsonProperty ai in Root.GetProperty("ais").EnumerateObject()) AIs[ai.Name] = Build(ai.Value, typeof(object));
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException; an asset of another type throws
	/// InvalidCastException.
	/// </summary>
	public T Get<T>(string name) where T : Object { return (T)assets[name]; }
	/// <summary>
	/// Follows dictionary order, so callers that need a stable order sort the result.
	/// </summary>
	public T[] All<T>() where T : Object { return assets.Values.OfType<T>().ToArray(); }

	static Type FindType(string name)
	{
		// Assemblies are searched in this order and the first match wins, so a simple name found
		// in the game's assembly hides the same name elsewhere.
		foreach (Assembly a in new[] { typeof(Player).Assembly, typeof(Object).Assembly, typeof(Apex.AI.IAIContext).Assembly })
		{
			Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
			if (t != null) return t;
		}
		throw new ArgumentException("Unknown type in data: " + name);
	}

	void Fill(object target, JsonElement json)
	{
		foreach (JsonProperty p in json.EnumerateObject())
		{
			// Keys starting with "$" carry loader data ("$name", "$type"), not fields.
			if (p.Name.StartsWith("$")) continue;
			// Only public instance fields are set; a JSON key that matches a property or a private
			// field throws.
			FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public)
				?? throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
			f.SetValue(target, Build(p.Value, f.FieldType));
		}
	}

	/// <summary>Numbers, strings, booleans and enums as they are; an asset by its name; an object by its "$type".</summary>
	object Build(JsonElement json, Type type)
	{
		if (json.ValueKind == JsonValueKind.Null) return null;
		if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
		// A field of any UnityEngine.Object type takes an asset name string and gets the
		// registered asset; this is why Fill waits for the first pass.
		if (typeof(Object).IsAssignableFrom(type)) return assets[json.GetString()];
		if (type == typeof(AnimationCurve))
		{
			// Reads four numbers [timeStart, valueStart, timeEnd, valueEnd]; for example [0, 0, 1,
			// 2] gives a straight line from (0,0) to (1,2). Fewer than four throws.
			float[] k = json.EnumerateArray().Select(e => e.GetSingle()).ToArray();
			return AnimationCurve.Linear(k[0], k[1], k[2], k[3]);
		}
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			var items = json.EnumerateArray().Select(e => Build(e, element)).ToList();
			if (!type.IsArray)
			{
				var list = (IList)Activator.CreateInstance(type);
				items.ForEach(i => list.Add(i));
				return list;
			}
			// Elements were built as object, so a typed array of the element type is created and
			// filled one by one.
			Array array = Array.CreateInstance(element, items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
			return array;
		}
		if (json.ValueKind == JsonValueKind.Object)
		{
			// "$type" lets a field of a base type hold a subclass; without it the field's declared
			// type is created.
			object o = Activator.CreateInstance(json.TryGetProperty("$type", out JsonElement t) ? FindType(t.GetString()) : type);
			Fill(o, json);
			return o;
		}
		// A number is read as double and converted, so 3 fills an int field as 3, and 2.5 rounds
		// to even and gives 2.
		return ((IConvertible)(json.ValueKind == JsonValueKind.String ? json.GetString() : json.ValueKind == JsonValueKind.Number ? json.GetDouble() : (object)json.GetBoolean())).ToType(type, null);
	}
}
