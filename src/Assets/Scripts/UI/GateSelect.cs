/*
 * Passes the world number from a UI callback on to the OpenWorld subscribers.
 */
using UnityEngine;

public class GateSelect : MonoBehaviour {
	public delegate void SelectGate(int world);
	public static event SelectGate OpenWorld;
	public void WorldSelect(int world)
	{
		OpenWorld (world);
	}
}
