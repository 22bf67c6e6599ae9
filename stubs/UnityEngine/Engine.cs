// Stand-in for the Unity engine: a plain replacement that lets the game's scripts run outside Unity.
// Engine is the stand-in's own host side (not a Unity API): the program that plays the engine's
// part registers scenes, runs frames and feeds the player's input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Engine has no counterpart in Unity, so each comment here notes where the behaviour it
    /// emulates differs from Unity's.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator enumerator;
            public float resumeAt;
            public int resumeFrame;
        }

        internal class Repeat
        {
            public string method;
            public float next;
            public float rate;
        }

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> _sceneObjects = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static bool _building;
        private static string _sceneToLoad;
        private static GameObject _mouseTarget;
        private static bool _mousePressed;
        private static bool _mouseReleased;

        // Length of one frame in unscaled seconds.
        public static float FrameTime = 1f / 60f;

        // Where Debug.Log lines and logged exceptions go.
        public static Action<string> Log = Console.WriteLine;

        // Names of the clips played since the list was last cleared, "music: " or "sound: " first.
        public static readonly List<string> Played = new List<string>();

        public static bool QuitRequested { get; internal set; }

        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return _sceneObjects.Where(Object.Alive); }
        }

        // Makes the engine as a new process finds it.
        public static void Reset()
        {
            _scenes.Clear();
            _sceneObjects.Clear();
            _toDestroy.Clear();
            _building = false;
            _sceneToLoad = null;
            _mouseTarget = null;
            _mousePressed = _mouseReleased = false;
            Played.Clear();
            QuitRequested = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset();
            Input.Reset();
            Resources.Clear();
            Advertisements.Advertisement.isInitialized = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        // Loads a scene at once, as the engine loads a game's first scene.
        public static void LoadScene(string name)
        {
            foreach (GameObject obj in _sceneObjects.ToList())
            {
                DestroyNow(obj);
            }
            _building = true;
            try
            {
                _scenes[name]();
            }
            finally
            {
                _building = false;
            }
            foreach (GameObject obj in _sceneObjects.ToList())
            {
                AwakeTree(obj);
            }
        }

        internal static void RequestSceneLoad(string name)
        {
            _sceneToLoad = name;
        }

        // Takes an object and its children out of the scene: an asset that Instantiate copies.
        public static GameObject MakePrefab(GameObject obj)
        {
            _sceneObjects.Remove(obj);
            obj.isPrefab = true;
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                MakePrefab(obj.transform.GetChild(i).gameObject);
            }
            return obj;
        }

        public static void SetMousePosition(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        // The button goes down over this object in the next frame.
        public static void PressMouse(GameObject hit)
        {
            _mouseTarget = hit;
            _mousePressed = true;
        }

        public static void ReleaseMouse()
        {
            _mouseReleased = true;
        }

        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        // One frame: Start, the mouse's messages, Update, repeated invokes, coroutines,
        // LateUpdate, then the destroyed objects go and a requested scene loads.
        public static void Step()
        {
            Time.Advance(FrameTime);
            // No OnEnable or OnDisable message is ever sent in this stub, unlike Unity, which
            // sends OnEnable after Awake and before Start and OnDisable when an object is
            // deactivated.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            MouseMessages();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                Call(behaviour, "Update", null);
            }
            foreach (MonoBehaviour behaviour in Behaviours().ToList())
            {
                RunRepeats(behaviour);
                RunRoutines(behaviour);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                Call(behaviour, "LateUpdate", null);
            }
            Input.pressed.Clear();
            foreach (Object obj in _toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            _toDestroy.Clear();
            if (_sceneToLoad != null)
            {
                string name = _sceneToLoad;
                _sceneToLoad = null;
                LoadScene(name);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return _sceneObjects.Where(o => Object.Alive(o) && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => Object.Alive(b) && b.enabled);
        }

        private static void MouseMessages()
        {
            // The object under the mouse is the one passed to PressMouse, not one found by a
            // raycast against colliders as in Unity, so collider setup has no effect here.
            if (!_mouseTarget || !_mouseTarget.activeInHierarchy)
            {
                _mousePressed = _mouseReleased = false;
                return;
            }
            foreach (MonoBehaviour behaviour in _mouseTarget.components.OfType<MonoBehaviour>().ToList())
            {
                if (_mousePressed)
                {
                    Call(behaviour, "OnMouseDown", null);
                }
                else if (_mouseReleased)
                {
                    Call(behaviour, "OnMouseUp", null);
                }
                else
                {
                    Call(behaviour, "OnMouseDrag", null);
                }
            }
            if (_mouseReleased)
            {
                _mouseTarget = null;
            }
            _mousePressed = _mouseReleased = false;
        }

        private static void RunRepeats(MonoBehaviour behaviour)
        {
            foreach (Repeat repeat in behaviour.repeats.ToList())
            {
                while (repeat.next <= Time.time && Object.Alive(behaviour))
                {
                    repeat.next += repeat.rate;
                    Call(behaviour, repeat.method, null);
                }
            }
        }

        private static void RunRoutines(MonoBehaviour behaviour)
        {
            foreach (Routine routine in behaviour.routines.ToList())
            {
                if (routine.resumeAt <= Time.time && routine.resumeFrame <= Time.frameCount && behaviour.routines.Contains(routine))
                {
                    Resume(behaviour, routine);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour behaviour, IEnumerator enumerator)
        {
            Routine routine = new Routine { enumerator = enumerator };
            behaviour.routines.Add(routine);
            Resume(behaviour, routine);
            // The returned handle is not linked to the routine, so yielding it or stopping with it
            // does nothing here, unlike Unity's Coroutine; only StopCoroutine with the same
            // enumerator ends the routine.
            return new Coroutine();
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds the scaled time.
        private static void Resume(MonoBehaviour behaviour, Routine routine)
        {
            bool more;
            try
            {
                more = routine.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                behaviour.routines.Remove(routine);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator or
            // Coroutine, just waits one frame here, unlike Unity, which waits for the nested
            // coroutine to finish.
            WaitForSeconds wait = routine.enumerator.Current as WaitForSeconds;
            routine.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
            routine.resumeFrame = Time.frameCount + 1;
        }

        // Calls a behaviour's method by name, with the argument when it takes one; false when the
        // behaviour has no such method. Exceptions are logged and the frame goes on.
        internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + ":" + methodName;
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                _methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Log(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void Register(GameObject obj)
        {
            _sceneObjects.Add(obj);
        }

        // Awake runs when a behaviour is added to an active object of the scene, or when its
        // object first becomes active; while a scene is built it waits for the whole scene.
        internal static void Awake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            if (!_building && !behaviour.gameObject.isPrefab && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
        }

        internal static void AwakeTree(GameObject obj)
        {
            if (_building || obj.isPrefab || !obj.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                AwakeTree(obj.transform.GetChild(i).gameObject);
            }
        }

        internal static void MarkForDestroy(Object obj)
        {
            if (Object.Alive(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (obj.destroyed)
            {
                return;
            }
            if (ReferenceEquals(gameObject, null))
            {
                Component component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            // No OnDestroy message is sent to the destroyed behaviours, unlike Unity, so cleanup
            // code in OnDestroy never runs under this stub.
            gameObject.destroyed = true;
            _sceneObjects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            while (gameObject.transform.childCount > 0)
            {
                Transform child = gameObject.transform.GetChild(0);
                child.SetParent(null, false);
                DestroyNow(child.gameObject);
            }
            gameObject.transform.SetParent(null, false);
        }

        // Copies an object with its children and components into the scene; references inside
        // the copied hierarchy point at the copies.
        internal static Object Clone(Object original, Vector3? position)
        {
            // Only a GameObject can be copied here, and any other original throws
            // InvalidCastException; Unity also accepts a component and returns the matching
            // component of the copy.
            GameObject source = (GameObject)original;
            Dictionary<object, object> copies = new Dictionary<object, object>();
            bool building = _building;
            _building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, copies);
            }
            finally
            {
                _building = building;
            }
            Func<object, object> map = value => Map(value, copies);
            foreach (KeyValuePair<object, object> pair in copies.ToList())
            {
                if (pair.Key is Component component)
                {
                    ((Component)pair.Value).CopyFrom(component, map);
                }
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            AwakeTree(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneTree(source.transform.GetChild(i).gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object Map(object value, Dictionary<object, object> copies)
        {
            // Only arrays are walked, so a List of references keeps pointing at the original's
            // objects, unlike Unity, which remaps references inside serialized lists too.
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(copy.GetValue(i), copies), i);
                }
                return copy;
            }
            return value != null && copies.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }
}
