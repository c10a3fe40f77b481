// Stand-in for the Unity engine's UI control base (UnityEngine.UI.Selectable).
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}
}
