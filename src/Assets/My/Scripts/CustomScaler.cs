/*
 * Grows or shrinks this object in fixed steps while a TouchScript scale gesture is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public class ZoomState
{
    public string State { get; set; }
    public float Zoom { get; set; }
}

public class CustomScaler : MonoBehaviour
{
    ScaleGesture scaleGesture;
    SimpleScaleGesture simpleScaleGesture;
    ZoomState _currentState;
    readonly Vector3 _incrScale = new Vector3(0.1f,0.1f,0);
    /// <summary>
    /// Each enumeration yields new ZoomState objects in the order Small, Normal, Big, with zooms of
    /// 0.7, 1 and 1.6.
    /// </summary>
    IEnumerable<ZoomState> ZoomStates
    {
        get
        {
            yield return new ZoomState()
            {
                State = "Small",
                Zoom = 0.7f
            };
            yield return new ZoomState()
            {
                State = "Normal",
                Zoom = 1f
            };
            yield return new ZoomState()
            {
                State = "Big",
                Zoom = 1.6f
            };
            
        }
        
    }

    void OnEnable()
    {
        // ElementAt(1) selects Normal.
        _currentState = ZoomStates.ElementAt(1);
        scaleGesture = GetComponent<ScaleGesture>();
        scaleGesture.StateChanged += ScaleEvent;

    }

    void OnDisable()
    {
        scaleGesture.StateChanged -= ScaleEvent;
    }

    void ScaleEvent(object sender, GestureStateChangeEventArgs e)
    {
        // Only the direction of the pinch counts. Any delta below 1 subtracts 0.1 from the x and y
        // scale, and any other delta adds 0.1, so fast and slow pinches change size by the same
        // amount per event. The z scale is untouched.
        if (e.State == Gesture.GestureState.Changed)
            transform.localScale += _incrScale * (scaleGesture.LocalDeltaScale < 1f ? -1f : 1f);


    }
    
}
