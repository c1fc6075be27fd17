// Stand-in for the Unity player itself: the host (example program or test) builds the scene, runs frames, feeds input and quits.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the game's scripts, driven by the example program and the tests.
    /// A UI object gets its RectTransform with <c>AddComponent&lt;RectTransform&gt;()</c>, as in Unity.
    /// </summary>
    public static class Host
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "MinesweeperUniverse");

        // Game time of one frame.
        private const float FrameSeconds = 1f / 30f;

        /// <summary>Until EndScene, objects and components get no messages: the scene is being loaded.</summary>
        public static void BeginScene()
        {
            Engine.BeginScene();
        }

        /// <summary>Awake then OnEnable for each component active in the scene, objects in creation order.</summary>
        public static void EndScene()
        {
            Engine.EndScene();
        }

        /// <summary>The object (made between BeginScene and EndScene) becomes a prefab asset: out of the scene, no messages;
        /// it keeps its activeSelf, and Instantiate makes scene copies of it.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.transform.AttachTo(null);
            go.isPrefab = true;
        }

        /// <summary>One frame: time, physics, Start, Update, coroutines, invokes, animators (and their events), LateUpdate, destruction; then this frame's input ends.</summary>
        public static void Frame()
        {
            Engine.Frame(FrameSeconds);
        }

        /// <summary>Frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Ceiling(seconds / FrameSeconds - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>The touches on the screen from now on, until changed; none clears them.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touchList = touches ?? new Touch[0];
        }

        /// <summary>The key is down (GetKeyDown and GetKey) during the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        /// <summary>Mouse position and left button; pressing shows in the next frame's GetMouseButtonDown.</summary>
        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            Input.SetMouse(position, buttonDown);
        }

        /// <summary>Application.persistentDataPath; PlayerPrefs are read again from there.</summary>
        public static string DataPath
        {
            get { return dataPath; }
            set
            {
                dataPath = value;
                PlayerPrefs.Forget();
            }
        }

        /// <summary>Application.systemLanguage.</summary>
        public static SystemLanguage Language { get; set; } = SystemLanguage.English;

        /// <summary>Application.version.</summary>
        public static string Version { get; } = "1.0";

        /// <summary>The last address given to Application.OpenURL.</summary>
        public static string LastOpenedUrl { get; internal set; }

        /// <summary>Exceptions thrown by the game's messages, coroutines and invokes (logged, and the frame went on, as in Unity).</summary>
        public static IReadOnlyList<System.Exception> Exceptions => Engine.exceptions;

        /// <summary>OnApplicationQuit on every behaviour in the scene, then PlayerPrefs.Save.</summary>
        public static void Quit()
        {
            Engine.Quit();
            PlayerPrefs.Save();
        }

        /// <summary>Closes the scene (OnDisable, OnDestroy), destroys everything (prefabs, DontDestroyOnLoad too) and resets the engine's state.</summary>
        public static void Unload()
        {
            Engine.Unload();
            Input.Reset();
            PlayerPrefs.Forget();
            EventSystems.EventSystem.current = null;
            Language = SystemLanguage.English;
            LastOpenedUrl = null;
            Screen.Reset();
        }

        /// <summary>The scene's root objects in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.destroyed && !go.isPrefab && go.transform.parentTransform is null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }
    }
}
