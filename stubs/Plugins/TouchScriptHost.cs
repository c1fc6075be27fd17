// Stand-in for the device touches TouchScript turns into gestures: the host taps, double taps, long presses or pinches an object.
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript
{
    public static class HostGestures
    {
        /// <summary>One tap: the 1-tap TapGestures recognize; the gestures needing more taps fail first.</summary>
        public static void Tap(GameObject target)
        {
            TapGesture[] touched = target.GetComponents<TapGesture>();
            foreach (TapGesture g in touched)
                if (g.NumberOfTapsRequired != 1 && g.ReceivesTouches)
                    Fail(g);
            foreach (TapGesture g in touched)
                if (g.NumberOfTapsRequired == 1 && g.ReceivesTouches)
                    Recognize(g);
        }

        /// <summary>Two quick taps: a 2-tap TapGesture that got both recognizes and takes the second tap;
        /// a 1-tap TapGesture recognizes each tap it gets, unless it waits for that 2-tap gesture to fail.</summary>
        public static void DoubleTap(GameObject target)
        {
            TapGesture[] taps = target.GetComponents<TapGesture>();
            // Only the gestures receiving touches at the first tap can count two taps.
            List<TapGesture> doubles = new List<TapGesture>(taps).FindAll(g => g.NumberOfTapsRequired == 2 && g.ReceivesTouches);

            // First tap.
            foreach (TapGesture g in taps)
                if (g.NumberOfTapsRequired == 1 && g.ReceivesTouches && !doubles.Contains(g.RequireGestureToFail as TapGesture))
                    Recognize(g);

            // Second tap: the handlers of the first one may have enabled or disabled gestures.
            List<TapGesture> recognized = new List<TapGesture>();
            foreach (TapGesture g in doubles)
            {
                if (g.ReceivesTouches)
                {
                    Recognize(g);
                    recognized.Add(g);
                }
            }
            foreach (TapGesture g in taps)
                if (g.NumberOfTapsRequired != 1 && !recognized.Contains(g) && g.ReceivesTouches)
                    Fail(g);
            if (recognized.Count > 0)
                return;
            foreach (TapGesture g in taps)
                if (g.NumberOfTapsRequired == 1 && g.ReceivesTouches)
                    Recognize(g);
        }

        /// <summary>A touch held in place: each LongPressGesture recognizes.</summary>
        public static void LongPress(GameObject target)
        {
            foreach (LongPressGesture g in target.GetComponents<LongPressGesture>())
                if (g.ReceivesTouches)
                    Recognize(g);
        }

        /// <summary>A pinch: each ScaleGesture begins, changes by deltaScale and ends.</summary>
        public static void Scale(GameObject target, float deltaScale)
        {
            foreach (ScaleGesture g in target.GetComponents<ScaleGesture>())
            {
                // A handler may disable the gesture at any step: it then gets no more of the pinch.
                if (!g.ReceivesTouches)
                    continue;
                g.SetState(Gesture.GestureState.Began);
                g.LocalDeltaScale = deltaScale;
                if (g.ReceivesTouches)
                    g.SetState(Gesture.GestureState.Changed);
                if (g.ReceivesTouches)
                    g.SetState(Gesture.GestureState.Ended);
            }
        }

        private static void Recognize(Gesture g)
        {
            g.SetState(Gesture.GestureState.Recognized);
        }

        private static void Fail(Gesture g)
        {
            g.SetState(Gesture.GestureState.Failed);
        }
    }
}
