// Stand-in for the TouchScript plug-in's gestures: Gesture and its state, TapGesture, LongPressGesture, ScaleGesture, SimpleScaleGesture (touches come from TouchScript.HostGestures).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public GestureStateChangeEventArgs(Gesture.GestureState state)
        {
            State = state;
        }

        public Gesture.GestureState State { get; private set; }
    }

    public abstract class Gesture : MonoBehaviour
    {
        public enum GestureState
        {
            Possible,
            Began,
            Changed,
            Ended,
            Cancelled,
            Failed,
            Recognized = Ended
        }

        // Event handlers are not serialized: a copy made by Instantiate starts without them.
        [NonSerialized] private EventHandler<GestureStateChangeEventArgs> stateChanged;
        [SerializeField] private Gesture requireGestureToFail;

        public event EventHandler<GestureStateChangeEventArgs> StateChanged
        {
            add { stateChanged += value; }
            remove { stateChanged -= value; }
        }

        /// <summary>This gesture recognizes only once that gesture has failed.</summary>
        public Gesture RequireGestureToFail
        {
            get { return requireGestureToFail; }
            set { requireGestureToFail = value; }
        }

        // A gesture receives touches only while it is enabled on an active object.
        internal bool ReceivesTouches
        {
            get { return this != null && isActiveAndEnabled; }
        }

        /// <summary>
        /// Unlike TouchScript's Gesture, this stub keeps no current State and checks no state
        /// transition: every call raises StateChanged.
        /// </summary>
        internal void SetState(GestureState value)
        {
            if (stateChanged != null)
                stateChanged(this, new GestureStateChangeEventArgs(value));
            if (value == GestureState.Recognized)
                OnRecognized();
        }

        internal virtual void OnRecognized()
        {
        }
    }

    public class TapGesture : Gesture
    {
        [SerializeField] private int numberOfTapsRequired = 1;
        [NonSerialized] private EventHandler<EventArgs> tapped;

        public int NumberOfTapsRequired
        {
            get { return numberOfTapsRequired; }
            set { numberOfTapsRequired = value > 0 ? value : 1; }
        }

        public event EventHandler<EventArgs> Tapped
        {
            add { tapped += value; }
            remove { tapped -= value; }
        }

        internal override void OnRecognized()
        {
            if (tapped != null)
                tapped(this, EventArgs.Empty);
        }
    }

    public class LongPressGesture : Gesture
    {
    }

    public class ScaleGesture : Gesture
    {
        /// <summary>The scale of this step of the pinch: below 1 pinching in, above 1 pinching out.</summary>
        public float LocalDeltaScale { get; internal set; }
    }
}

namespace TouchScript.Gestures.Simple
{
    public class SimpleScaleGesture : Gesture
    {
    }
}
