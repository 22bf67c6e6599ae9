// Stand-in for the Unity engine: a plain replacement that lets the game's scripts run outside Unity.
// Objects, game objects, components and transforms, behaving as Unity's do for the members the
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name = string.Empty;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // A destroyed object says false and equals null, as in Unity.
        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !Alive(this);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.MarkForDestroy(obj);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored, unlike Unity, which gives the copy that rotation;
            // only the position is applied.
            return Engine.Clone(original, position);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        private bool _activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }

        [Obsolete("use SetActive and activeSelf")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            // Activating sends Awake only to behaviours not yet awoken, and no OnEnable or
            // OnDisable is sent either way, unlike Unity.
            _activeSelf = value;
            if (value)
            {
                Engine.AwakeTree(this);
            }
        }

        // Active objects of the loaded scene only.
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a path such as "Parent/Child" finds nothing here,
            // unlike Unity's GameObject.Find, which treats '/' as a path separator.
            return Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            // Inactive children are searched as well, unlike Unity's GetComponentInChildren, which
            // skips inactive objects by default.
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Engine.Awake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        // Calls the method on every behaviour of an active object, as in Unity.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(behaviour, methodName, value);
            }
            if (!received)
            {
                // Unity reports a missing receiver as an error by default; here it is an ordinary
                // log line.
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        // What Instantiate copies from the original; map turns references into the original's
        // hierarchy into references into the copy.
        internal virtual void CopyFrom(Component original, Func<object, object> map)
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
        internal readonly List<Engine.Repeat> repeats = new List<Engine.Repeat>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            routines.RemoveAll(r => r.enumerator == routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeats.Add(new Engine.Repeat { method = methodName, next = Time.time + time, rate = repeatRate });
        }

        // Instantiate copies the serialized fields, the public ones.
        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Only public fields are copied, including ones marked NonSerialized, while
                // private fields marked SerializeField are not, unlike Unity's Instantiate.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(this, map(field.GetValue(original)));
                }
            }
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;
        private Vector3 _eulerAngles;

        public Transform parent
        {
            get { return _parent; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        // Rotation is kept apart from placement: a child's position follows its parent's
        // position and scale.
        public Vector3 position
        {
            get { return ReferenceEquals(_parent, null) ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
            set { _localPosition = ReferenceEquals(_parent, null) ? value : Vector3.Unscale(value - _parent.position, _parent.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return ReferenceEquals(_parent, null) ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        // Read back between 0 and 360, as Unity does.
        public Vector3 eulerAngles
        {
            get { return new Vector3(Wrap(_eulerAngles.x), Wrap(_eulerAngles.y), Wrap(_eulerAngles.z)); }
            set { _eulerAngles = value; }
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }

        public void Rotate(Vector3 eulers)
        {
            _eulerAngles += eulers;
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // A child by name, or by a path of names separated by '/'.
        public Transform Find(string name)
        {
            Transform found = this;
            foreach (string part in name.Split('/'))
            {
                found = found._children.FirstOrDefault(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Transform source = (Transform)original;
            _localPosition = source._localPosition;
            _localScale = source._localScale;
            _eulerAngles = source._eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            base.CopyFrom(original, map);
            sizeDelta = ((RectTransform)original).sizeDelta;
        }
    }
}
