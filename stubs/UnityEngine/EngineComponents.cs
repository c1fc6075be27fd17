// Stand-in for Unity's built-in components, which keep their state only (nothing is drawn, heard or collided here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the state of sprite, animation, audio, camera and 2D physics components, with only an
    /// Animator's clip events, an AudioSource's play time and a Rigidbody2D's spin changing as
    /// frames pass.
    /// </summary>
    public sealed class SpriteRenderer : Component
    {
        private Material materialValue;

        public Sprite sprite { get; set; }

        // The renderer's own material, made when first asked for, as Unity does.
        public Material material => materialValue ?? (materialValue = new Material("Sprites-Default (Instance)"));
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName, float length)
        {
            this.stateName = stateName;
            this.length = length;
        }

        public float length { get; }

        /// <summary>
        /// Compares with the name exactly as given to Play. Unity's IsName also accepts the
        /// layer-qualified full path of the state.
        /// </summary>
        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    // Plays the state last asked for: its length is that of the controller's clip of that name, and while the
    // Animator is enabled the clip's events are called, as its time passes them, on the scripts of the object.
    public sealed class Animator : Behaviour
    {
        [NonSerialized]
        private string state;
        [NonSerialized]
        private float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0f);
        }

        // The game passes no positive normalizedTime: the state plays from its start.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = CurrentClip();
            // Before any Play the state is null and the length 0 here. In Unity the controller's
            // default state is already current.
            return new AnimatorStateInfo(state, clip is null ? 0f : clip.length);
        }

        private AnimationClip CurrentClip()
        {
            if (runtimeAnimatorController is null || state == null)
            {
                return null;
            }
            return Array.Find(runtimeAnimatorController.animationClips, clip => clip.name == state);
        }

        internal void Step(float seconds)
        {
            AnimationClip clip = CurrentClip();
            if (clip is null)
            {
                return;
            }
            string playing = state;
            float before = stateTime;
            // State time grows without wrapping and no transitions are taken, so each event fires
            // at most once per Play. Unity loops clips marked to loop, firing their events again
            // on each loop, and follows the controller's transitions.
            stateTime += seconds;
            foreach (AnimationEvent animationEvent in clip.events.ToArray())
            {
                if (animationEvent.time >= before && animationEvent.time < stateTime && state == playing && !destroyed)
                {
                    if (!Engine.SendMessage(go, animationEvent.functionName))
                    {
                        Debug.LogError("AnimationEvent '" + animationEvent.functionName + "' on animation '" + clip.name + "' has no receiver!");
                    }
                }
            }
        }

        internal override void EngineEnabled(bool enabled)
        {
            if (enabled)
            {
                Engine.animators.Add(this);
            }
            else
            {
                Engine.RemoveReference(Engine.animators, this);
            }
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(float length)
        {
            this.length = length;
        }

        public float length { get; }

        public float time { get; set; }

        public bool enabled { get; set; }
    }

    // Legacy animation: clips added by name; time moves only when the game sets it.
    public sealed class Animation : Behaviour
    {
        private List<AnimationClip> clips = new List<AnimationClip>();
        private List<string> clipNames = new List<string>();
        [NonSerialized]
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(clip);
            clipNames.Add(newName);
        }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    int index = clipNames.LastIndexOf(name);
                    if (index < 0)
                    {
                        return null;
                    }
                    state = new AnimationState(clips[index].length);
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            AnimationState played = this[animation];
            if (played == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState state in states.Values)
            {
                state.enabled = false;
            }
            played.enabled = true;
            played.time = 0f;
            return true;
        }

        /// <summary>
        /// Empty here. Unity's Sample applies the current states' animated values to the object.
        /// </summary>
        public void Sample()
        {
        }
    }

    // Plays for its clip's length of game time (or until stopped when looping).
    public sealed class AudioSource : Behaviour
    {
        private float volumeValue = 1f;
        [NonSerialized]
        private bool playing;
        [NonSerialized]
        private double startTime;

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying => playing && !(clip is null) && (loop || Engine.time - startTime < clip.length);

        public void Play()
        {
            if (!enabledSent)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            startTime = Engine.time;
        }

        public void Stop()
        {
            playing = false;
        }

        internal override void EngineEnabled(bool enabled)
        {
            if (!enabled)
            {
                playing = false;
            }
        }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        // The first enabled camera on an object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.cameras)
                {
                    if (camera.go.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        internal override void EngineEnabled(bool enabled)
        {
            if (enabled)
            {
                Engine.cameras.Add(this);
            }
            else
            {
                Engine.RemoveReference(Engine.cameras, this);
            }
        }
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    // Only rotation about z is simulated (inertia 1): angular velocity in degrees a second, slowed by Unity's default angular drag.
    public sealed class Rigidbody2D : Component
    {
        private const float SleepAngularVelocity = 2f;
        private const float AngularDrag = 0.05f;
        private bool freezeRotationValue;

        private float angularVelocity { get; set; }

        public bool freezeRotation
        {
            get { return freezeRotationValue; }
            set
            {
                freezeRotationValue = value;
                if (value)
                {
                    angularVelocity = 0f;
                }
            }
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (freezeRotationValue)
            {
                return;
            }
            float change = torque * Mathf.Rad2Deg;
            angularVelocity += mode == ForceMode2D.Impulse ? change : change * Time.deltaTime;
        }

        internal void Step(float seconds)
        {
            if (freezeRotationValue)
            {
                return;
            }
            angularVelocity *= 1f / (1f + seconds * AngularDrag);
            if (Math.Abs(angularVelocity) < SleepAngularVelocity)
            {
                angularVelocity = 0f;
                return;
            }
            Vector3 euler = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Euler(euler.x, euler.y, euler.z + angularVelocity * seconds);
        }
    }

    public sealed class PolygonCollider2D : Behaviour
    {
    }
}
