/*
 * Publishes each frame's change in distance between exactly two touches: fingers now 100 pixels
 * apart that were 90 apart give +10, and any other touch count gives 0.
 */
using UnityEngine;

public class DetectTouchMovement : MonoBehaviour {

	public static float pinchDistanceDelta;

	//change of the distance between two touches in this frame
	void Update () {
		pinchDistanceDelta = 0f;
		if (Input.touchCount == 2) {
			Touch touch1 = Input.touches[0];
			Touch touch2 = Input.touches[1];
			float distance = Vector2.Distance (touch1.position, touch2.position);
			float previousDistance = Vector2.Distance (touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
			pinchDistanceDelta = distance - previousDistance;
		}
	}
}
