// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Lifetimes, copies and messages are run by Engine (Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed;
            bool bNull = b is null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives just the name; Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here. Any other original, such as a component, fails
            // this cast with InvalidCastException, whereas Unity clones the component's whole
            // GameObject and returns the matching component.
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)Engine.Copy(source, source.transform.position, source.transform.eulerAngles);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation.m_Euler);
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }

        /// <summary>The live T components on active scene objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                // Only components are gathered, so FindObjectsOfType<GameObject>() always comes
                // back empty here, unlike Unity, which returns the active GameObjects.
                foreach (Component c in go.m_Components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_InScene;
        private bool m_Active = true;
        private Transform m_Transform;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, new Type[0]) { }

        /// <summary>A RectTransform among the types takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            m_Transform = (Transform)Attach(transformType);
            Engine.Register(this);
            foreach (Type t in components)
            {
                if (t != transformType) AddComponent(t);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (m_Transform.parent is null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { m_Active = value; }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        /// <summary>Looks on this object first, then its children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            // Children are searched whether or not they are active, unlike Unity's
            // GetComponentInChildren<T>(), which by default skips inactive objects.
            foreach (Transform child in m_Transform.m_Children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        /// <summary>Called by Engine when the component comes alive, before a script's Awake.</summary>
        internal virtual void OnWake() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        /// <summary>Runs the named method once, after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    /// <summary>Rotation is only stored. A child's world position is its parent's position plus the parent's
    /// scale times its local position.</summary>
    public class Transform : Component
    {
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalScale = new Vector3(1, 1, 1);
        private Vector3 m_Euler;
        private Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 eulerAngles { get { return m_Euler; } set { m_Euler = value; } }

        internal Vector3 lossyScale
        {
            get { return m_Parent is null ? m_LocalScale : Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent is null ? m_LocalPosition : m_Parent.position + Scale(m_Parent.lossyScale, m_LocalPosition); }
            set
            {
                if (m_Parent is null) { m_LocalPosition = value; return; }
                Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
                m_LocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (!(m_Parent is null)) m_Parent.m_Children.Remove(this);
                // Reparenting keeps the local position, so the world position shifts with the new
                // parent; Unity's parent setter keeps the world position instead.
                m_Parent = value;
                if (!(value is null)) value.m_Children.Add(this);
            }
        }

        public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }

        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>Whether the screen point lies in sizeDelta pixels centred on this position's screen point.</summary>
        internal bool Contains(Vector3 screenPoint)
        {
            Vector3 c = Camera.main.WorldToScreenPoint(position);
            return Math.Abs(screenPoint.x - c.x) <= sizeDelta.x / 2 && Math.Abs(screenPoint.y - c.y) <= sizeDelta.y / 2;
        }
    }
}
