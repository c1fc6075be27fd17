// Stand-in for Unity's Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool enabledSent;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        internal virtual bool EnabledFlag => true;

        // Called by the engine when the component starts or stops being active and enabled.
        internal virtual void EngineEnabled(bool enabled)
        {
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    Engine.Sync(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;

        internal override bool EnabledFlag => enabledFlag;
    }

    // World position = parent's position + parent's rotation * (parent's scale * localPosition).
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its children.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            AttachTo(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent is null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Engine.Activate(go);
        }

        internal void AttachTo(Transform parent)
        {
            if (!(parentTransform is null))
            {
                Engine.RemoveReference(parentTransform.children, this);
            }
            parentTransform = parent;
            if (!(parent is null))
            {
                parent.children.Add(this);
            }
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A child by name; inactive children too.
        public Transform Find(string n)
        {
            // Only a direct child with this exact name matches here, while Unity's Transform.Find
            // also takes a slash-separated path such as "Panel/Button" to reach deeper
            // descendants.
            return children.Find(child => child.go.name == n);
        }

        /// <summary>
        /// This walks a snapshot of the children, so reparenting children inside a foreach skips
        /// none of them, whereas Unity's enumerator reads children by live index and can skip
        /// entries when that happens.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        internal Vector3 lossyScale => parentTransform is null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue);

        public Vector3 position
        {
            get
            {
                if (parentTransform is null)
                {
                    return localPositionValue;
                }
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPositionValue);
            }
            set
            {
                if (parentTransform is null)
                {
                    localPositionValue = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 scale = parentTransform.lossyScale;
                localPositionValue = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set
            {
                Quaternion world = Quaternion.Normalized(value);
                localRotationValue = parentTransform is null ? world : Quaternion.Normalized(Quaternion.Inverse(parentTransform.rotation) * world);
            }
        }

        // Moves along the object's own axes.
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        internal virtual void CopyLocalFrom(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }

        // AddComponent<RectTransform>() on an object with a plain Transform: the RectTransform takes its place.
        internal RectTransform ReplaceWithRectTransform()
        {
            RectTransform rect = new RectTransform();
            rect.go = go;
            rect.CopyLocalFrom(this);
            rect.parentTransform = parentTransform;
            if (!(parentTransform is null))
            {
                parentTransform.children[parentTransform.children.FindIndex(x => ReferenceEquals(x, this))] = rect;
            }
            foreach (Transform child in children)
            {
                child.parentTransform = rect;
                rect.children.Add(child);
            }
            children.Clear();
            parentTransform = null;
            go.components[0] = rect;
            destroyed = true;
            return rect;
        }
    }

    // The anchored position is the local position's x and y (anchors at the parent's centre).
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
