// Stand-in for Unity's assets and their loading: Resources, TextAsset, Texture2D, Sprite, Material, clips, ScriptableObject and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Files come from the Resources folder beside the program; art is a blank placeholder.
    public static class Resources
    {
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // The same path gives the same asset, as in Unity.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite))
            {
                if (!sprites.TryGetValue(path, out Sprite placeholder))
                {
                    placeholder = new Sprite { name = Path.GetFileName(path) };
                    sprites[path] = placeholder;
                }
                return placeholder;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
            {
                if (!file.EndsWith(".cs") && !file.EndsWith(".meta"))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text => Encoding.UTF8.GetString(data);
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }

        public int height { get; }
    }

    // Nothing is drawn: a sprite is its name.
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    // Nothing is drawn: a shader value is not kept.
    public class Material : Object
    {
        internal Material(string name)
        {
            this.name = name;
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        // For the host, which has no sound files: a clip with its name and length.
        public static AudioClip Create(string name, float lengthSeconds)
        {
            return new AudioClip { name = name, length = lengthSeconds };
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        // For the host, which has no animation files: a clip with its name and length.
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    // At that time of its clip, the playing Animator calls the function on the scripts of its object.
    public sealed class AnimationEvent
    {
        public float time { get; set; }

        public string functionName { get; set; }
    }

    // The clips an Animator's states play; a state's length is that of the clip with its name.
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(params AnimationClip[] clips)
        {
            animationClips = clips;
        }

        public AnimationClip[] animationClips { get; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    // A real fetch: file:// is read at once, http(s):// on a background task (30 s at most).
    // A coroutine yielding it waits until isDone; the frame that resumes it waits for the download, so game time does not depend on the network.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task fetch;
        private byte[] data;
        private string failure;
        private volatile bool done;

        public WWW(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Complete(null, "Malformed URL: " + url);
            }
            else if (uri.IsFile)
            {
                try
                {
                    Complete(File.ReadAllBytes(uri.LocalPath), null);
                }
                catch (Exception e)
                {
                    Complete(null, e.Message);
                }
            }
            else
            {
                fetch = Task.Run(() => Fetch(uri));
            }
        }

        private async Task Fetch(Uri uri)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(uri))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    Complete(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                Complete(null, e.Message);
            }
        }

        private void Complete(byte[] body, string error)
        {
            data = body ?? new byte[0];
            failure = error;
            done = true;
        }

        public bool isDone => done;

        internal void WaitUntilDone()
        {
            fetch?.Wait();
        }

        public string error => done ? failure : null;

        public string text => done ? Encoding.UTF8.GetString(data) : "";

        // Nothing is drawn: the image is not decoded, the texture keeps its size.
        public void LoadImageIntoTexture(Texture2D texture)
        {
        }
    }
}
