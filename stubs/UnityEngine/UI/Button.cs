// Stand-in for the Unity engine's UI button (UnityEngine.UI.Button): a press is onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}
}
