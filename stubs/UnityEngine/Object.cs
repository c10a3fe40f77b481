// Stand-in for the Unity engine's base object (UnityEngine.Object): names, the destroyed-equals-null rule,
// Instantiate (a deep copy of an object tree with references inside the copy pointing at the copies),
// Destroy, DontDestroyOnLoad and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName ?? string.Empty; } set { objectName = value; } }

		/// <summary>
		/// Runtime hash codes can repeat for two live objects, unlike Unity's instance IDs, which
		/// are unique.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return GetInstanceID(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, true); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				// Copies every field except delegates and readonly ones, private ones too, as a
				// shallow copy, while Unity copies only the serialized fields of such an asset.
				foreach (FieldInfo f in AllFields(original.GetType())) if (!f.IsInitOnly) f.SetValue(asset, f.GetValue(original));
				asset.name = original.name + "(Clone)";
				return (T)asset;
			}
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			if (copy.activeInHierarchy) Engine.Activate(copy, true);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { activeSelfRaw = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			source.transform.CopyLocalTo(copy.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
				}
			}
		}

		/// <summary>
		/// Engine types copy their whole state; the project's types copy what Unity serializes: public fields and
		/// [SerializeField] ones. Other fields keep their initial values, as in a freshly loaded copy.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in AllFields(from.GetType()))
			{
				bool engineType = f.DeclaringType.Assembly == typeof(Object).Assembly;
				if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.DeclaringType == typeof(Component)) continue;
				object value = f.GetValue(from);
				// All listeners are carried into the copy, while Unity copies only persistent ones
				// and drops those added at runtime with AddListener.
				if (value is Events.IPersistentListeners listeners) listeners.CopyListenersTo(f.GetValue(to), o => o != null && map.TryGetValue(o, out object m) ? m : o);
				else if (!f.IsInitOnly) f.SetValue(to, Remap(value, map));
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Other reference values, such as instances of plain serializable classes, end up
			// shared with the original here, while Unity gives the copy its own instance.
			return value;
		}

		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.GameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		/// <summary>
		/// Only the constructor runs, while Unity's CreateInstance also calls the new object's
		/// Awake and OnEnable.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
