// Stand-in for the energy bar toolkit's filled UI renderer (EnergyBarToolkit.FilledRendererUGUI): the bar's color.
using UnityEngine;

namespace EnergyBarToolkit
{
	public class FilledRendererUGUI : MonoBehaviour
	{
		public Color spriteBarColor = Color.white;
	}
}
