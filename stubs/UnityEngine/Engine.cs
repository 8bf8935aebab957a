// Stand-in for the Unity player loop: the scene's objects, waking, frames, Invoke, Destroy, copies and scene
// switches, plus the few calls that the player (player/) makes to drive it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Invocation
        {
            public MonoBehaviour m_Target;
            public string m_Method;
            public double m_Due;
            public float m_Rate;
        }

        public const float DeltaTime = 0.02f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static double s_Time;
        internal static string s_SceneName = "";

        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<Component> s_ToWake;
        private static string s_PendingScene;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action builder) { s_Builders[name] = builder; }

        /// <summary>Takes the object and its children out of the scene: a template that is never woken or
        /// updated, for Instantiate to copy.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.m_InScene = false;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children) MakePrefab(child.gameObject);
            return go;
        }

        /// <summary>Switches to the scene at once: the start of the player.</summary>
        public static void Load(string name)
        {
            QuitRequested = false;
            Input.s_Held = false;
            s_PendingScene = name;
            SwitchScene();
        }

        /// <summary>Sets the pointer, in screen pixels, and whether the button is held in the next frame.</summary>
        public static void SetPointer(Vector3 screenPoint, bool pressed)
        {
            Input.s_MousePosition = screenPoint;
            Input.s_Down = pressed && !Input.s_Held;
            Input.s_Up = !pressed && Input.s_Held;
            Input.s_Held = pressed;
        }

        /// <summary>The key is down in the next frame only.</summary>
        public static void PressKey(KeyCode key) { Input.s_Keys.Add(key); }

        /// <summary>One frame: pending Starts, physics step, due Invokes, Updates, destroys, scene switch.</summary>
        public static void Frame()
        {
            s_Time += DeltaTime;
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Awoken && !mb.m_Started && Runs(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
            Physics2D.Step(DeltaTime);
            RunInvokes();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Started && Runs(mb)) Call(mb, "Update");
            }
            FinishDestroys();
            if (s_PendingScene != null) SwitchScene();
            Input.s_Down = false;
            Input.s_Up = false;
            Input.s_Keys.Clear();
        }

        internal static void Register(GameObject go)
        {
            go.m_InScene = true;
            s_Objects.Add(go);
        }

        /// <summary>Wakes a component added to a live scene object, or holds it while a scene is built.</summary>
        internal static void Added(Component c)
        {
            if (!c.gameObject.m_InScene) return;
            if (s_ToWake != null) s_ToWake.Add(c);
            else Wake(c);
        }

        internal static void LoadScene(string name)
        {
            if (s_Builders.ContainsKey(name)) s_PendingScene = name;
            else Console.WriteLine("error: scene '" + name + "' couldn't be loaded: it is not in the build");
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            s_Invokes.Add(new Invocation { m_Target = target, m_Method = method, m_Due = s_Time + delay, m_Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.m_Target == target && i.m_Method == method);
        }

        /// <summary>Copies the object, its children and every component's fields, references inside the copied
        /// hierarchy re-pointed to the copy, then places it and wakes it.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Vector3 euler)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject copy = CopyHierarchy(original, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2)
            {
                CopyFields(pairs[i], pairs[i + 1], map);
            }
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.eulerAngles = euler;
            for (int i = 1; i < pairs.Count; i += 2)
            {
                Added(pairs[i]);
            }
            return copy;
        }

        private static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType());
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            foreach (Component c in original.m_Components)
            {
                Component cc = c is Transform ? copy.transform : copy.Attach(c.GetType());
                map[c] = cc;
                pairs.Add(c);
                pairs.Add(cc);
            }
            foreach (Transform child in original.transform.m_Children)
            {
                CopyHierarchy(child.gameObject, map, pairs);
            }
            return copy;
        }

        /// <summary>
        /// Every instance field not marked NonSerialized is copied, including private fields and
        /// types such as dictionaries. A reference to anything outside the copied hierarchy, arrays
        /// and lists included, is shared with the original. Unity's Instantiate, by contrast,
        /// copies only serialized fields and gives the copy its own serialized arrays and lists.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
            if (to is Transform tr && !(tr.parent is null)) tr.parent.m_Children.Add(tr);
        }

        /// <summary>
        /// Awake runs here whether or not the object is active in the hierarchy, unlike Unity,
        /// which holds Awake back until an inactive object is first activated.
        /// </summary>
        private static void Wake(Component c)
        {
            c.m_Awoken = true;
            c.OnWake();
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
            }
            return list;
        }

        private static void RunInvokes()
        {
            List<Invocation> due = s_Invokes.FindAll(i => i.m_Due <= s_Time + 1e-6);
            due.Sort((a, b) => a.m_Due.CompareTo(b.m_Due));
            foreach (Invocation inv in due)
            {
                if (!s_Invokes.Contains(inv)) continue;
                if (inv.m_Rate > 0) inv.m_Due += inv.m_Rate;
                else s_Invokes.Remove(inv);
                Call(inv.m_Target, inv.m_Method);
            }
        }

        /// <summary>Calls the named method, private ones too, if the object's class has it. An exception is
        /// printed, as Unity's console would, and the frame goes on.</summary>
        internal static void Call(Component target, string method, params object[] args)
        {
            if (target.m_Destroyed) return;
            MethodInfo m = FindMethod(target.GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + method);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
                }
            }
            s_Methods[(type, name)] = found;
            return found;
        }

        private static void FinishDestroys()
        {
            List<Object> list = new List<Object>(s_ToDestroy);
            s_ToDestroy.Clear();
            foreach (Object obj in list)
            {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.m_Destroyed)
                {
                    c.m_Destroyed = true;
                    c.gameObject.m_Components.Remove(c);
                }
            }
            s_Invokes.RemoveAll(i => i.m_Target.m_Destroyed);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
            go.transform.parent = null;
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        private static void SwitchScene()
        {
            string name = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go);
            s_Objects.Clear();
            s_Invokes.Clear();
            s_ToDestroy.Clear();
            Physics2D.Clear();
            s_SceneName = name;
            s_ToWake = new List<Component>();
            try
            {
                s_Builders[name]();
            }
            finally
            {
                List<Component> toWake = s_ToWake;
                s_ToWake = null;
                foreach (Component c in toWake)
                {
                    if (c.gameObject.m_InScene && !c.m_Destroyed) Wake(c);
                }
            }
        }
    }
}
