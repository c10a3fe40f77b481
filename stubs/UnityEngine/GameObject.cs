// Stand-in for the Unity engine's GameObject: a named node with a transform, components and an active flag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true;
		internal bool keptOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Every object gets a RectTransform here, while in Unity a new GameObject has a plain
			// Transform unless a RectTransform is asked for.
			var t = new RectTransform { gameObject = this };
			this.components.Add(t);
			transform = t;
			Engine.Register(this);
			foreach (Type type in components) AddComponent(type);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy
		{
			get { return activeSelfRaw && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			bool was = activeInHierarchy;
			activeSelfRaw = value;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (type.Assembly != typeof(Object).Assembly) FillEngineFields(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		/// <summary>
		/// Gives a project component's empty engine-typed public fields a child object each, as the scene
		/// file would hold them. Fields of the project's own types are left for the scene builder.
		/// </summary>
		void FillEngineFields(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null || f.FieldType.Assembly != typeof(Object).Assembly) continue;
				if (f.FieldType == typeof(GameObject))
				{
					f.SetValue(c, NewChild(f.Name));
				}
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
				{
					f.SetValue(c, NewChild(f.Name).AddComponent(f.FieldType));
				}
			}
		}

		GameObject NewChild(string childName)
		{
			var child = new GameObject(childName);
			child.transform.SetParent(transform, false);
			return child;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// Calls the named method, private ones too, on every component of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored: when no component has the method nothing happens,
			// while Unity under RequireReceiver logs an error.
			foreach (Component c in components.ToList())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(c.GetType(), methodName, 1);
				if (m != null) Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>An active object by name; a name with '/' is a path whose last parts name the object and its parents.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.GameObjects.FirstOrDefault(g => g.activeInHierarchy && EndsWith(g.transform, path, path.Length - 1));
		}

		static bool EndsWith(Transform t, string[] path, int index)
		{
			if (index < 0) return true;
			return t != null && t.name == path[index] && EndsWith(t.parent, path, index - 1);
		}
	}
}
