/*
 * Hides every listed tutorial popup each time this object is enabled.
 */
using UnityEngine;

public class TutorialCloser : MonoBehaviour
{
    public GameObject[] TutorialPopups;

    private void OnEnable ()
    {
	    foreach (GameObject go in TutorialPopups)
	    {
		    go.SetActive(false);
	    }
	}
}
