using UnityEngine;

public class PopupManager : MonoBehaviour {

	public delegate void LevelEvent(string level);
	public static event LevelEvent StartLevel;

	//a level number, or a quick play difficulty: Easy, Medium, Hard
	public void PickLevel(string level)
	{
		StartLevel (level);
	}
}
