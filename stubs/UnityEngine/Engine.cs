// Stand-in for Unity's player loop: messages by name, frames, coroutines, invokes and destruction (Unity does not run here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the imitation loop: EndScene sends Awake and OnEnable to what was built after
    /// BeginScene. Each Frame call advances time, steps bodies, sends Start, Update and LateUpdate,
    /// resumes coroutines, runs due invokes and steps animators. Destroy calls made during EndScene
    /// or a Frame wait until it ends. Static lists track live objects and components, and Unload
    /// empties them for a new scene.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        private static bool deferDestroy;
        internal static int frameCount;
        internal static double time;
        private static long invocationCount;

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public double time;
            public long order;
        }

        // By reference: Unity's Equals makes every destroyed object equal to null and to each other.
        internal static void RemoveReference<T>(List<T> list, T item) where T : class
        {
            int index = list.FindIndex(x => ReferenceEquals(x, item));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Add(behaviour);
            }
            else if (component is Rigidbody2D body)
            {
                bodies.Add(body);
            }
        }

        // The classes holding the engine's own bookkeeping; a component's own fields are declared below them.
        internal static bool IsEngineBase(Type type)
        {
            return type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component) || type == typeof(Object) || type == typeof(object);
        }

        // Brings one component's messages in line with its state: Awake on first activation, then OnEnable/OnDisable.
        internal static void Sync(Component component)
        {
            GameObject go = component.go;
            if (component.destroyed || building || go.IsPrefab)
            {
                return;
            }
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!component.awoken && go.activeInHierarchy)
            {
                component.awoken = true;
                if (!(behaviour is null))
                {
                    Send(behaviour, "Awake");
                }
                if (component.destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool shouldBeEnabled = active && component.awoken && component.EnabledFlag;
            if (shouldBeEnabled && !component.enabledSent)
            {
                component.enabledSent = true;
                component.EngineEnabled(true);
                if (!(behaviour is null))
                {
                    Send(behaviour, "OnEnable");
                }
            }
            else if (!shouldBeEnabled && component.enabledSent)
            {
                component.enabledSent = false;
                component.EngineEnabled(false);
                if (!(behaviour is null))
                {
                    Send(behaviour, "OnDisable");
                }
            }
            if (!active && !(behaviour is null) && coroutines.Count > 0)
            {
                StopCoroutines(behaviour, c => true);
            }
        }

        // After an object's active state or parent changed: parent first, then its children.
        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                Sync(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.go);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; found == null && !IsEngineBase(t); t = t.BaseType)
            {
                // Only parameterless methods are found here, so a handler that takes an argument
                // never receives the message. Unity can pass one argument to an animation event
                // function.
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[(type, name)] = found;
            return found;
        }

        // Every script on the object with that method gets the call; false when none has it.
        internal static bool SendMessage(GameObject go, string methodName)
        {
            bool received = false;
            foreach (Component component in go.components.ToArray())
            {
                MethodInfo method = component is MonoBehaviour behaviour && !component.destroyed ? FindMethod(behaviour.GetType(), methodName) : null;
                if (method != null)
                {
                    received = true;
                    Call((MonoBehaviour)component, method);
                }
            }
            return received;
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            if (method != null)
            {
                Call(behaviour, method);
            }
        }

        // Like Unity, an exception in a message is logged and the loop goes on.
        private static object Call(MonoBehaviour behaviour, MethodInfo method)
        {
            try
            {
                return method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Destroy(GameObject go)
        {
            if (deferDestroy)
            {
                if (pendingDestroy.FindIndex(x => ReferenceEquals(x, go)) < 0)
                {
                    pendingDestroy.Add(go);
                }
                return;
            }
            // Outside EndScene and Frame the tree is destroyed at once, like DestroyImmediate.
            // Unity always delays Destroy until after the current Update loop.
            if (go.destroyed)
            {
                return;
            }
            go.transform.AttachTo(null);
            DestroyTree(go);
        }

        // As in Unity, the whole tree is disabled before any of it is destroyed.
        private static void DestroyTree(GameObject go)
        {
            DisableTree(go);
            foreach (Component component in go.components.ToArray())
            {
                DestroyComponent(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.go);
            }
            go.destroyed = true;
            RemoveReference(objects, go);
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                Disable(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DisableTree(child.go);
            }
        }

        private static void Disable(Component component)
        {
            if (component.enabledSent)
            {
                component.enabledSent = false;
                component.EngineEnabled(false);
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, "OnDisable");
                }
            }
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            Disable(component);
            if (!(behaviour is null))
            {
                if (component.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                StopCoroutines(behaviour, c => true);
                CancelInvocations(behaviour, null);
                RemoveReference(behaviours, behaviour);
            }
            if (component is Rigidbody2D body)
            {
                RemoveReference(bodies, body);
            }
            component.destroyed = true;
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                GameObject go = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                Destroy(go);
            }
        }

        private static bool InScene(GameObject go)
        {
            return !go.destroyed && !go.IsPrefab && go.activeInHierarchy;
        }

        // The game looks up its scripts only.
        internal static Component FindObject(Type type)
        {
            foreach (GameObject go in objects)
            {
                if (InScene(go))
                {
                    Component found = go.GetComponent(type);
                    if (!(found is null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        internal static GameObject FindGameObject(string name)
        {
            return objects.Find(go => InScene(go) && go.name == name);
        }

        internal static void AddInvocation(MonoBehaviour owner, string methodName, float delay)
        {
            invocations.Add(new Invocation { owner = owner, methodName = methodName, time = time + delay, order = ++invocationCount });
        }

        internal static void CancelInvocations(MonoBehaviour owner, string methodName)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (!coroutine.done && ReferenceEquals(coroutine.owner, owner) && match(coroutine))
                {
                    coroutine.done = true;
                }
            }
        }

        // Runs a coroutine to its next yield and records what it waits for.
        private static void Step(Coroutine coroutine)
        {
            if (coroutine.done)
            {
                return;
            }
            if (coroutine.owner.destroyed || !coroutine.owner.go.activeInHierarchy)
            {
                coroutine.done = true;
                return;
            }
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || coroutine.done)
            {
                coroutine.done = true;
                return;
            }
            object yielded = coroutine.routine.Current;
            coroutine.resumeFrame = frameCount + 1;
            coroutine.resumeTime = 0;
            coroutine.waitingForWww = null;
            // Any other yielded value resumes on the next frame here, including a nested Coroutine
            // or WaitForEndOfFrame. Unity waits for the nested coroutine to finish or for the end
            // of the frame.
            if (yielded is WaitForSeconds wait)
            {
                coroutine.resumeTime = time + wait.seconds - 1e-6;
            }
            else if (yielded is WWW www)
            {
                coroutine.waitingForWww = www;
            }
        }

        internal static void BeginScene()
        {
            building = true;
        }

        internal static void EndScene()
        {
            building = false;
            deferDestroy = true;
            try
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && !go.IsPrefab)
                    {
                        foreach (Component component in go.components.ToArray())
                        {
                            Sync(component);
                        }
                    }
                }
            }
            finally
            {
                deferDestroy = false;
            }
            FlushDestroys();
        }

        internal static void Frame(float seconds)
        {
            if (building)
            {
                throw new InvalidOperationException("Frame() between BeginScene() and EndScene().");
            }
            deferDestroy = true;
            try
            {
                frameCount++;
                time += seconds;
                Time.deltaTime = seconds;
                Time.unscaledDeltaTime = seconds;
                // Bodies step once per frame by the whole frame time, and FixedUpdate is never
                // sent. Unity runs physics and FixedUpdate in steps of Time.fixedDeltaTime, which
                // can happen several times or not at all in one frame.
                foreach (Rigidbody2D body in bodies.ToArray())
                {
                    if (!body.destroyed && InScene(body.go))
                    {
                        body.Step(seconds);
                    }
                }
                MonoBehaviour[] snapshot = behaviours.ToArray();
                foreach (MonoBehaviour behaviour in snapshot)
                {
                    if (!behaviour.destroyed && behaviour.enabledSent && !behaviour.started)
                    {
                        behaviour.started = true;
                        MethodInfo start = FindMethod(behaviour.GetType(), "Start");
                        if (start != null && Call(behaviour, start) is IEnumerator routine)
                        {
                            StartCoroutine(behaviour, routine, null);
                        }
                    }
                }
                SendToRunning(snapshot, "Update");
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (!coroutine.done && !(coroutine.waitingForWww is null) && frameCount >= coroutine.resumeFrame)
                    {
                        coroutine.waitingForWww.WaitUntilDone();
                    }
                    if (coroutine.Ready)
                    {
                        Step(coroutine);
                    }
                }
                coroutines.RemoveAll(c => c.done);
                RunInvocations();
                foreach (Animator animator in animators.ToArray())
                {
                    if (!animator.destroyed && animator.enabledSent)
                    {
                        animator.Step(seconds);
                    }
                }
                SendToRunning(snapshot, "LateUpdate");
            }
            finally
            {
                deferDestroy = false;
            }
            FlushDestroys();
            Input.EndFrame();
        }

        private static void SendToRunning(MonoBehaviour[] snapshot, string message)
        {
            foreach (MonoBehaviour behaviour in snapshot)
            {
                if (!behaviour.destroyed && behaviour.enabledSent && behaviour.started)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Invokes run even on an inactive object, as in Unity; destroying the object cancels them.
        private static void RunInvocations()
        {
            List<Invocation> due = invocations.FindAll(i => i.time <= time + 1e-6);
            due.Sort((a, b) => a.time != b.time ? a.time.CompareTo(b.time) : a.order.CompareTo(b.order));
            foreach (Invocation invocation in due)
            {
                if (invocations.Remove(invocation) && !invocation.owner.destroyed)
                {
                    Call(invocation.owner, FindMethod(invocation.owner.GetType(), invocation.methodName));
                }
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.destroyed && InScene(behaviour.go))
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
        }

        // Like Unity closing the scene: OnDisable and OnDestroy on its objects; then everything goes, prefabs too,
        // with the handlers that destroyed objects left on static events (as a new process would start).
        internal static void Unload()
        {
            building = false;
            deferDestroy = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.isPrefab && go.transform.parentTransform is null)
                {
                    DestroyTree(go);
                }
            }
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            bodies.Clear();
            cameras.Clear();
            animators.Clear();
            coroutines.Clear();
            invocations.Clear();
            pendingDestroy.Clear();
            exceptions.Clear();
            frameCount = 0;
            time = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            ForgetHandlers();
        }

        private static void ForgetHandlers()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || Array.FindIndex(assembly.GetReferencedAssemblies(), n => n.Name == "UnityEngine") < 0)
                {
                    continue;
                }
                foreach (Type type in assembly.GetTypes())
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (type.ContainsGenericParameters || field.IsInitOnly || !typeof(Delegate).IsAssignableFrom(field.FieldType) || !(field.GetValue(null) is Delegate handlers))
                        {
                            continue;
                        }
                        Delegate kept = null;
                        foreach (Delegate handler in handlers.GetInvocationList())
                        {
                            if (!(handler.Target is Object target && target.destroyed))
                            {
                                kept = Delegate.Combine(kept, handler);
                            }
                        }
                        field.SetValue(null, kept);
                    }
                }
            }
        }
    }
}
