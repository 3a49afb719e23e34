// Stand-in for the Unity engine's player loop, scene loader and inspector: the host (tests, example/) registers
// scenes, sets serialized fields, feeds input and steps frames. Nothing here is part of Unity's scripting API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<(MonoBehaviour owner, string method, float due)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static List<Component> s_Pending;
        internal static List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        internal static Scene s_Active = new Scene { name = "", buildIndex = -1 };
        static List<(int index, LoadSceneMode mode, AsyncOperation op)> s_Loads = new List<(int, LoadSceneMode, AsyncOperation)>();
        internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static HashSet<int> s_Mouse = new HashSet<int>();
        internal static HashSet<string> s_Clicks = new HashSet<string>();
        internal static Touch[] s_Touches = new Touch[0];
        static int s_Frame;

        /// <summary>Every Debug line; errors start with "Error: ".</summary>
        public static List<string> Log = new List<string>();

        /// <summary>The labels GUI.Label drew in the last frame.</summary>
        public static List<string> Labels = new List<string>();

        public static void Reset()
        {
            foreach (var go in Objects.ToArray()) Forget(go);
            Objects.Clear();
            s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Loads.Clear(); s_Scenes.Clear();
            s_Active = new Scene { name = "", buildIndex = -1 };
            s_Keys.Clear(); s_Mouse.Clear(); s_Clicks.Clear(); s_Touches = new Touch[0];
            Log.Clear(); Labels.Clear();
            Time.Reset();
            // Each Reset points persistentDataPath at a new empty temp folder and dataPath at that
            // same folder, whereas in Unity the two are distinct folders chosen by the engine that
            // persist between runs.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Application.dataPath = Application.persistentDataPath;
            PlayerPrefs.Forget();
        }

        static void Forget(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components) c.m_Destroyed = true;
        }

        #region Frames
        public static void Step(float dt = 0.02f)
        {
            s_Frame++;
            Time.Advance(dt);
            Labels.Clear();
            StepLoads();
            // Each Step sends only Start, Update and OnGUI, with OnGUI once per frame; Unity also
            // sends FixedUpdate and LateUpdate, and may send OnGUI several times a frame, once per
            // GUI event.
            foreach (var b in Live()) if (!b.m_Started) { b.m_Started = true; Call(b, "Start"); }
            foreach (var b in Live()) if (b.m_Started) Call(b, "Update");
            foreach (var b in Live()) Call(b, "OnGUI");
            foreach (var inv in s_Invokes.Where(i => i.due <= Time.time).ToList())
            {
                s_Invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            foreach (var co in s_Coroutines.Where(c => c.m_Frame != s_Frame).ToList()) Resume(co, false);
            foreach (var d in s_Destroys.Where(d => d.due <= Time.time).ToList())
            {
                s_Destroys.Remove(d);
                DestroyNow(d.obj);
            }
            s_Keys.Clear(); s_Mouse.Clear(); s_Clicks.Clear();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Step(dt);
        }

        static List<MonoBehaviour> Live()
        {
            return Objects.Where(g => !g.m_Destroyed && g.activeInHierarchy)
                .SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.m_Destroyed).ToList();
        }
        #endregion

        #region Input
        public static void PressKey(KeyCode key) { s_Keys.Add(key); }
        public static void PressMouse(int button) { s_Mouse.Add(button); }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches; }
        public static void ClickGUI(string label) { s_Clicks.Add(label); }
        #endregion

        #region Inspector
        public static void Set(object target, string field, object value)
        {
            int dot = field.IndexOf('.');
            if (dot < 0)
            {
                Field(target.GetType(), field).SetValue(target, value);
                return;
            }
            var outer = Field(target.GetType(), field.Substring(0, dot));
            var inner = outer.GetValue(target);
            Set(inner, field.Substring(dot + 1), value);
            outer.SetValue(target, inner);
        }

        public static T Get<T>(object target, string field)
        {
            foreach (var part in field.Split('.')) target = Field(target.GetType(), part).GetValue(target);
            return (T)target;
        }

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }
        #endregion

        #region Scenes
        public static void RegisterScene(string name, Action build) { s_Scenes.Add((name, build)); }

        /// <summary>
        /// Creates objects as a scene load does: Awake and OnEnable run once build has returned (once the outermost
        /// build has returned, when builds nest).
        /// </summary>
        public static void Build(Action build)
        {
            if (s_Pending != null)
            {
                build();
                return;
            }
            var pending = s_Pending = new List<Component>();
            try { build(); }
            finally { s_Pending = null; }
            foreach (var c in pending)
            {
                c.m_Pending = false;
                if (!c.m_Destroyed) Refresh(c);
            }
        }

        internal static AsyncOperation QueueLoad(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= s_Scenes.Count) throw new ArgumentException("Scene " + index + " is not in the build");
            var op = new AsyncOperation();
            s_Loads.Add((index, mode, op));
            return op;
        }

        internal static int IndexOf(string name)
        {
            int i = s_Scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return i;
        }

        static void StepLoads()
        {
            foreach (var load in s_Loads.ToList())
            {
                if (load.op.progress < 0.9f)
                {
                    // Progress here is tied to no work: it gains 0.3 per Step and is capped at
                    // 0.9, so a queued load goes 0, 0.3, 0.6, 0.9 and the scene is built on the
                    // fourth Step after the call, while Unity's progress follows the real loading.
                    load.op.progress = Mathf.Min(0.9f, load.op.progress + 0.3f);
                    continue;
                }
                s_Loads.Remove(load);
                Load(load.index, load.mode);
                load.op.progress = 1f;
                load.op.isDone = true;
            }
        }

        static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in Objects.Where(g => g.transform.parent == null && !g.m_Kept).ToList()) DestroyNow(go);
                s_Active = new Scene { name = s_Scenes[index].name, buildIndex = index };
                Time.timeSinceLevelLoad = 0f;
            }
            Build(s_Scenes[index].build);
            if (mode != LoadSceneMode.Single) return;
            foreach (var go in Objects.Where(g => g.activeInHierarchy).ToList())
            {
                foreach (var c in go.m_Components.OfType<MonoBehaviour>().ToList()) Call(c, "OnLevelWasLoaded", index);
            }
        }
        #endregion

        #region Lifecycle
        internal static void Added(Component c)
        {
            if (s_Pending != null)
            {
                c.m_Pending = true;
                s_Pending.Add(c);
            }
            else Refresh(c);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToList()) Refresh(c);
            foreach (var child in go.transform.m_Children.ToList()) RefreshTree(child.gameObject);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable so that the component matches its object's state.</summary>
        internal static void Refresh(Component c)
        {
            if (c.m_Pending || c.m_Destroyed) return;
            var active = c.gameObject.activeInHierarchy;
            if (active && !c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
                if (c.m_Destroyed) return;
            }
            bool on = active && (!(c is Behaviour) || ((Behaviour)c).enabled);
            if (on == c.m_Enabled_Called) return;
            c.m_Enabled_Called = on;
            if (on)
            {
                c.OnEngineEnable();
                Call(c, "OnEnable");
            }
            else
            {
                Call(c, "OnDisable");
                if (!active) StopCoroutines(c as MonoBehaviour);
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj) s_Destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c.m_Enabled_Called) { c.m_Enabled_Called = false; Call(c, "OnDisable"); }
                if (c.m_Awoken) Call(c, "OnDestroy");
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                StopCoroutines(c as MonoBehaviour);
                return;
            }
            foreach (var child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
            foreach (var c in go.m_Components.ToList())
            {
                if (c.m_Enabled_Called) { c.m_Enabled_Called = false; Call(c, "OnDisable"); }
            }
            foreach (var c in go.m_Components.ToList())
            {
                if (c.m_Awoken && !(c is Transform)) Call(c, "OnDestroy");
                c.m_Destroyed = true;
                StopCoroutines(c as MonoBehaviour);
            }
            go.m_Destroyed = true;
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            Objects.Remove(go);
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var go = original as GameObject;
            if (go == null)
            {
                var copy = Clone(((Component)original).gameObject, parent);
                return ((GameObject)copy).m_Components[((Component)original).gameObject.m_Components.IndexOf((Component)original)];
            }
            GameObject clone = null;
            Build(() => clone = CloneTree(go, parent, go.name + "(Clone)"));
            return clone;
        }

        static GameObject CloneTree(GameObject go, Transform parent, string name)
        {
            var clone = new GameObject(name) { layer = go.layer, tag = go.tag, m_ActiveSelf = go.m_ActiveSelf };
            var t = go.transform;
            clone.transform.localPosition = t.localPosition;
            clone.transform.localRotation = t.localRotation;
            clone.transform.localScale = t.localScale;
            if (parent != null)
            {
                clone.transform.m_Parent = parent;
                parent.m_Children.Add(clone.transform);
            }
            foreach (var c in go.m_Components.Skip(1))
            {
                // MemberwiseClone copies fields shallowly, so lists, arrays and other reference
                // fields are shared with the original, and references to objects inside the cloned
                // hierarchy still point at the originals; Unity's Instantiate copies serialized
                // fields and remaps such references to the clones.
                var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.gameObject = clone;
                copy.m_Awoken = copy.m_Enabled_Called = copy.m_Started = false;
                clone.m_Components.Add(copy);
                Added(copy);
            }
            foreach (var child in t.m_Children) CloneTree(child.gameObject, clone.transform, child.gameObject.name);
            return clone;
        }
        #endregion

        #region Messages
        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (s_Methods.TryGetValue((type, name), out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return s_Methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, as Unity does; returns false when the component has no such method.</summary>
        internal static bool Call(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
            return true;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (var b in go.m_Components.OfType<MonoBehaviour>().ToList()) received |= Call(b, name, value);
            return received;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { s_Invokes.Add((owner, method, Time.time + time)); }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner, m_Frame = s_Frame };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Resume(co, true);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null) return;
            foreach (var co in s_Coroutines.Where(x => ReferenceEquals(x.m_Owner, owner))) co.m_Stopped = true;
        }

        static void Resume(Coroutine co, bool first)
        {
            while (true)
            {
                if (co.m_Stopped || !co.m_Owner || co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                    return;
                }
                var top = co.m_Stack.Peek();
                if (!first && !Ready(co, top.Current)) return;
                first = false;
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                    more = false;
                    co.m_Stack.Clear();
                }
                if (!more) { if (co.m_Stack.Count > 0) co.m_Stack.Pop(); continue; }
                var current = top.Current;
                if (current is WaitForSeconds w) co.m_Due = Time.time + w.m_Seconds;
                if (current is IEnumerator nested) { co.m_Stack.Push(nested); first = true; continue; }
                return;
            }
        }

        static bool Ready(Coroutine co, object current)
        {
            if (current is WaitForSeconds) return Time.time >= co.m_Due;
            if (current is Coroutine c) return c.m_Done;
            if (current is AsyncOperation op) return op.isDone;
            // Any other yielded value, null and WaitForEndOfFrame included, counts as ready and
            // resumes on the next Step, whereas in Unity WaitForEndOfFrame resumes at the end of
            // the same frame.
            return true;
        }
        #endregion
    }
}
