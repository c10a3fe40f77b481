// Stand-in for the Unity engine's events (UnityEngine.Events.UnityEvent): listeners called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>Listeners set up on an object tree follow it into its copies, pointing at the copies.</summary>
	internal interface IPersistentListeners
	{
		void CopyListenersTo(object other, Func<object, object> map);
	}

	internal static class Listeners
	{
		internal static void CopyTo<D>(List<D> from, List<D> to, Func<object, object> map) where D : Delegate
		{
			foreach (D call in from)
			{
				object target = map(call.Target);
				to.Add(target == call.Target ? call : (D)Delegate.CreateDelegate(typeof(D), target, call.Method));
			}
		}
	}

	public class UnityEvent : IPersistentListeners
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
		/// <summary>
		/// Counts listeners added with AddListener too, while Unity counts only persistent
		/// listeners set up in the editor, so runtime ones give 0 there.
		/// </summary>
		public int GetPersistentEventCount() { return listeners.Count; }
		public Object GetPersistentTarget(int index) { return listeners[index].Target as Object; }
		public string GetPersistentMethodName(int index) { return listeners[index].Method.Name; }
		void IPersistentListeners.CopyListenersTo(object other, Func<object, object> map) { Listeners.CopyTo(listeners, ((UnityEvent)other).listeners, map); }
	}

	public class UnityEvent<T0> : IPersistentListeners
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
		void IPersistentListeners.CopyListenersTo(object other, Func<object, object> map) { Listeners.CopyTo(listeners, ((UnityEvent<T0>)other).listeners, map); }
	}
}
