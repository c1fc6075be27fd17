// Stand-in for Unity's UnityEngine.GameObject: active state, components, children lookups and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isPrefab;
        private string objectTag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Transform transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public string tag
        {
            get { return objectTag; }
            // Any string is accepted as a tag here, while Unity throws when the tag is not defined
            // in the project's tag list.
            set { objectTag = value; }
        }

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parentTransform)
                {
                    if (!t.go.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal GameObject RootObject
        {
            get
            {
                Transform t = transform;
                while (!(t.parentTransform is null))
                {
                    t = t.parentTransform;
                }
                return t.go;
            }
        }

        // Prefab assets are not in the scene: no messages, not found, not updated.
        internal bool IsPrefab => RootObject.isPrefab;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                return transform is RectTransform rect ? rect : transform.ReplaceWithRectTransform();
            }
            return AttachNew(componentType, true);
        }

        internal Component AttachNew(Type componentType, bool sendMessages)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.go = this;
            components.Add(component);
            Engine.Register(component);
            if (sendMessages)
            {
                Engine.Sync(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            Collect(this, result);
            return result.ToArray();
        }

        // Depth first, this object first; only active objects.
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // Depth first, this object first; only active objects unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        // This object first, then its parents; only active objects.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parentTransform)
            {
                if (t.go.activeInHierarchy)
                {
                    T found = t.go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        private static void Collect<T>(GameObject go, List<T> result)
        {
            foreach (Component component in go.components)
            {
                if (component is T match && !component.destroyed)
                {
                    result.Add(match);
                }
            }
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            Collect(go, result);
            foreach (Transform child in go.transform.children)
            {
                CollectInChildren(child.go, includeInactive, result);
            }
        }

        // An active scene object by name.
        public static GameObject Find(string name)
        {
            return Engine.FindGameObject(name);
        }
    }
}
