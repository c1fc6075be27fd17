// Stand-in for Unity's UnityEngine.Object: names, Instantiate (a deep copy), Destroy, Find, the null checks, and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceId;
        private readonly int instanceId = ++lastInstanceId;
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        // A destroyed object compares equal to null, as in Unity.
        private static bool IsAlive(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a);
            bool aliveB = IsAlive(b);
            if (!aliveA || !aliveB)
            {
                return aliveA == aliveB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        // The game instantiates prefab GameObjects only.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // A component passed in fails this cast to GameObject and throws, while Unity copies
            // that component's whole GameObject and returns the matching component of the copy.
            return (T)(Object)Cloner.CloneTree((GameObject)(Object)original);
        }

        // The game destroys GameObjects only.
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj))
            {
                // A component passed in fails this cast and throws, while Unity removes just that
                // component from its GameObject.
                Engine.Destroy((GameObject)obj);
            }
        }

        // The game never loads another scene here, so the object simply stays; Host.Unload still removes it.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.FindObject(type);
        }
    }

    // Instantiate: a copy of the object tree and of its components' fields, references inside the tree pointing at the copies.
    internal static class Cloner
    {
        public static GameObject CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyObjects(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Transform sourceTransform)
                {
                    ((Transform)pair.Value).CopyLocalFrom(sourceTransform);
                }
                else if (pair.Key is Component source)
                {
                    CopyFields(source, (Component)pair.Value, map);
                }
            }
            root.transform.position = original.transform.position;
            root.transform.rotation = original.transform.rotation;
            Engine.Activate(root);
            return root;
        }

        private static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            if (source.transform is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (!(parent is null))
            {
                copy.transform.AttachTo(parent);
            }
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.AttachNew(component.GetType(), false);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObjects(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour behaviour)
            {
                ((Behaviour)target).enabledFlag = behaviour.enabledFlag;
            }
            for (Type type = source.GetType(); !Engine.IsEngineBase(type); type = type.BaseType)
            {
                CopyDeclaredFields(type, source, target, map);
            }
        }

        private static void CopyDeclaredFields(Type type, object source, object target, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private ones too, unless it is marked NonSerialized
            // or holds a delegate. Unity copies only serialized fields and leaves other private
            // fields at their field initializer values in the copy.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object unityObject)
            {
                return map.TryGetValue(unityObject, out Object mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.Copy();
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The min and max arguments are dropped here, while Unity's RangeAttribute keeps them in
        /// public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }
}
