// Stand-in for the energy bar toolkit's bar value (EnergyBar): the range and current value a renderer would draw.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueMin = 0;
	public int valueMax = 100;
	public int valueCurrent = 50;
}
