// Stand-in for the energy-bar package's EnergyBar component (outside code that can't be had here):
// it only holds the current energy, 100 until a scene sets it.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueCurrent = 100;
}
