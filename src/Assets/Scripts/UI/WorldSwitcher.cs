/*
 * Shows one world at a time and keeps Main's per-world click flags and its one-based WorldNumber
 * in step with the shown world. Swipes step the index but stop at the first and last world, gate
 * selection jumps straight to a world, and a purchase hides the current world's gate.
 * Subscriptions last only while the switcher is enabled, and enabling redraws the stored world.
 */
using UnityEngine;

public class WorldSwitcher : MonoBehaviour {

	public delegate void WorldEvent(int world);
	public static event WorldEvent ChangeWorld;
	//the four worlds of the map, one shown at a time, and the gates of worlds 2-4
	public GameObject[] Worlds;
	public GameObject[] Gates;
	int _world;

	void OnEnable()
	{
		SwipeDetector.SwipeLeft += NextWorld;
		SwipeDetector.SwipeRight += PreviousWorld;
		GateSelect.OpenWorld += ShowWorld;
		WorldBuy.WorldBought += OpenGate;
		ShowWorld (_world);
	}

	void OnDisable()
	{
		SwipeDetector.SwipeLeft -= NextWorld;
		SwipeDetector.SwipeRight -= PreviousWorld;
		GateSelect.OpenWorld -= ShowWorld;
		WorldBuy.WorldBought -= OpenGate;
	}

	void NextWorld()
	{
		if (_world < Worlds.Length - 1)
			ShowWorld (_world + 1);
	}

	void PreviousWorld()
	{
		if (_world > 0)
			ShowWorld (_world - 1);
	}

	//world: 0 for the first world
	public void ShowWorld(int world)
	{
		_world = world;
		for (int i = 0; i < Worlds.Length; i++) {
			Worlds [i].SetActive (i == world);
			Main.Instance.CanClickWorld [i] = i == world;
		}
		Main.Instance.WorldNumber = world + 1;
		if (ChangeWorld != null)
			ChangeWorld (world);
	}

	void OpenGate()
	{
		// Gates start at world 2, so world index 1 maps to gate 0.
		Gates [_world - 1].SetActive (false);
	}
}
