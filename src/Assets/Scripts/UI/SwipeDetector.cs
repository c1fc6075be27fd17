/*
 * Turns the first touch into left or right swipe events. It records where the touch began. When
 * the touch ends, it compares the horizontal travel with minSwipeDistX and raises SwipeRight or
 * SwipeLeft. No event is raised while Main reports that world selection is disabled.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {
	
	public delegate void SwipeEvent();
	public static event SwipeEvent SwipeRight;
	public static event SwipeEvent SwipeLeft;

	public float minSwipeDistY;
	public float minSwipeDistX;

	/// <summary>
	/// Set when the touch begins and read when it ends, so one swipe spans the two phases of the
	/// same touch.
	/// </summary>
	private Vector2 startPos;

	void Update () {
		
		if (Input.touchCount > 0){
			
			Touch touch = Input.touches[0];
			switch (touch.phase) {
				
			case TouchPhase.Began:
				startPos = touch.position;
				break;
				
			case TouchPhase.Ended:
				
				// Only the x difference counts. For example, a start of 100 and an end of 40 gives
				// 60, which must exceed minSwipeDistX.
				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				Debug.Log (swipeDistHorizontal);
				
				if (swipeDistHorizontal > minSwipeDistX){
					// The sign of the raw difference picks the direction: in the example, -60
					// gives -1, which is a left swipe.
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					
					if (swipeValue > 0){//right swipe
						if(!CustomUnitySingleton<Main>.Instance.CanSelectWorld){
							return;
						}
						SwipeRight();
					}

					else if (swipeValue < 0){//left swipe
						if(!CustomUnitySingleton<Main>.Instance.CanSelectWorld){
							return;
						}
						SwipeLeft();
					}
				} 
				break;
			}
		}
	}

}
