using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does nothing.
/// </summary>
public class GridBase : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
