// Stand-in for the Unity engine's UI toggle (UnityEngine.UI.Toggle): isOn reports changes and keeps its ToggleGroup to one on.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public ToggleGroup group;
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;

		/// <summary>
		/// Turning one on turns the others of its group off. As in Unity, the last one on in a group that does
		/// not allow switching off stays on.
		/// </summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (group != null && group.isActiveAndEnabled && isActiveAndEnabled && (on || (!group.AnyTogglesOn() && !group.allowSwitchOff)))
				{
					on = true;
					group.NotifyToggleOn(this);
				}
				onValueChanged.Invoke(on);
			}
		}
	}
}
