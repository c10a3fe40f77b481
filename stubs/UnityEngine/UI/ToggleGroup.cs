// Stand-in for the Unity engine's toggle group (UnityEngine.UI.ToggleGroup): the active toggles whose group it is.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class ToggleGroup : MonoBehaviour
	{
		public bool allowSwitchOff;

		IEnumerable<Toggle> Toggles() { return FindObjectsOfType<Toggle>().Where(t => t.group == this && t.enabled); }

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in Toggles()) if (other != toggle) other.isOn = false;
		}

		public bool AnyTogglesOn() { return Toggles().Any(t => t.isOn); }

		public void SetAllTogglesOff()
		{
			bool keep = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle toggle in Toggles()) toggle.isOn = false;
			allowSwitchOff = keep;
		}
	}
}
