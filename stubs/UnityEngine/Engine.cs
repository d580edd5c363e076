/*
 * Stand-in for the Unity player loop, which is not available here. It keeps the loaded scene's
 * objects, builds a scene whole before any Awake runs, and runs simulated frames: Start before a
 * script's first Update, the start's input, Update, coroutines, tweens, OnGUI, end-of-frame
 * coroutines, then Destroy and scene loading at the end of the frame. An uncaught exception in a
 * script is printed with its stack and the frame goes on, as in Unity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        private static bool building;
        private static string pendingScene;

        internal static string activeScene = string.Empty;

        /// <summary>The loaded scene's objects, active or not, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Names the code that builds a scene, as a scene file would in Unity.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the loaded scene at once: builds the new one whole, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToArray()) Remove(go);
            objects.Clear();
            destroyQueue.Clear();
            activeScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) Wake(go);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs one frame; input, when given, runs after Start and before Update, as the event system would.</summary>
        public static void Frame(Action input = null)
        {
            Time.Advance();
            for (int pass = 0; pass < 10; pass++)
            {
                var unstarted = Behaviours().Where(mb => mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy).ToArray();
                if (unstarted.Length == 0) break;
                foreach (var mb in unstarted)
                {
                    if (mb.started || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            if (input != null) Run(input);
            // Only Update is sent in this stub, with no FixedUpdate or LateUpdate; Unity also
            // calls FixedUpdate on the physics steps and LateUpdate after every Update.
            foreach (var mb in Behaviours()) if (Runs(mb)) Call(mb, "Update");
            foreach (var c in Coroutines())
            {
                if (c.finished || c.steppedFrame == Time.frameCount || c.waitFor is WaitForEndOfFrame) continue;
                if (c.waitFor is WaitForSeconds && Time.timeAsDouble < c.resumeAt - 1e-6) continue;
                c.Step();
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            // OnGUI runs once a frame here, while Unity calls it several times a frame, once for
            // each GUI event such as Layout and Repaint.
            foreach (var mb in Behaviours()) if (Runs(mb)) Call(mb, "OnGUI");
            foreach (var c in Coroutines())
                if (!c.finished && c.waitFor is WaitForEndOfFrame) c.Step();
            foreach (var obj in destroyQueue.ToArray()) Remove(obj);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Sends OnApplicationPause to every active object, as the player does when the app goes to the background.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var go in objects.ToArray()) go.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
        }

        private static bool Runs(MonoBehaviour mb) => mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;

        private static MonoBehaviour[] Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        private static Coroutine[] Coroutines() =>
            Behaviours().Where(mb => mb.gameObject.activeInHierarchy).SelectMany(mb => mb.coroutines).ToArray();

        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        private static void Call(MonoBehaviour mb, string message)
        {
            var method = FindMethod(mb.GetType(), message, false);
            if (method == null) return;
            try
            {
                object result = method.Invoke(mb, null);
                // Any message that returns an enumerator is started as a coroutine here, Awake and
                // Update included; Unity runs Start that way but not Awake or Update.
                if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>The instance method of that name, public or not, declared on the type or a base script.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool hasValue)
        {
            if (methods.TryGetValue((type, name, hasValue), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethod).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0))
                    ?? (hasValue ? candidates.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
            }
            methods[(type, name, hasValue)] = found;
            return found;
        }

        internal static void Add(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive)
            {
                if (!building) Wake(go);
            }
            else
            {
                foreach (var mb in Tree(go).SelectMany(o => o.components.OfType<MonoBehaviour>())) mb.StopAll();
            }
        }

        /// <summary>Awake, parents first, for each script of an active object that has not woken yet; a sound that plays on awake starts.</summary>
        private static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || go.destroyed) return;
            foreach (var audio in go.components.OfType<AudioSource>())
                if (audio.playOnAwake && audio.enabled) audio.Play();
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken || mb.destroyed) continue;
                mb.awoken = true;
                // No OnEnable follows Awake in this stub; Unity calls OnEnable right after Awake
                // on each enabled script of an active object.
                Call(mb, "Awake");
            }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        private static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static bool IsEngineComponent(Type type) =>
            type.Assembly == typeof(Engine).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
            && !typeof(MonoBehaviour).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type);

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add(obj);
        }

        /// <summary>
        /// Removal sends no OnDisable or OnDestroy here; Unity sends OnDestroy to each destroyed
        /// script whose object had been active, and OnDisable to each that was enabled.
        /// </summary>
        private static void Remove(Object obj)
        {
            if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                (c as MonoBehaviour)?.StopAll();
                c.gameObject.components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) return;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var o in Tree(go).ToArray())
            {
                foreach (var comp in o.components)
                {
                    comp.destroyed = true;
                    (comp as MonoBehaviour)?.StopAll();
                }
                o.destroyed = true;
                objects.Remove(o);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            foreach (var comp in map.Values.OfType<Component>())
            {
                // Only a field that holds a single engine object directly is pointed at its copy
                // here; Unity also remaps references inside serialized arrays and lists.
                for (var t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(comp) is Object value && map.TryGetValue(value, out var mapped) && !(comp is Transform))
                            field.SetValue(comp, mapped);
            }
            if (!building) Wake(clone);
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var go = new GameObject(source.name) { tag = source.tag };
            building = wasBuilding;
            go.SetActiveSilently(source.activeSelf);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var comp in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = comp.CloneFor(go);
                go.components.Add(copy);
                map[comp] = copy;
            }
            foreach (var child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }
}
