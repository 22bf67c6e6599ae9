// Stand-in for the Unity engine: a plain replacement that lets the game's scripts run outside Unity.
// Events, UI components, scene loading and the ads service's client, reduced to what the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // A listener's exception is logged and the others still run.
    public class UnityEvent : UnityEvent<object>
    {
        public void AddListener(UnityAction call)
        {
            AddListener(arg0 => call());
        }

        public void Invoke()
        {
            Invoke(null);
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray())
            {
                try
                {
                    call(arg0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            color = ((Graphic)original).color;
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            base.CopyFrom(original, map);
            text = ((Text)original).text;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            base.CopyFrom(original, map);
            sprite = ((Image)original).sprite;
            overrideSprite = ((Image)original).overrideSprite;
        }
    }

    // A copied button starts with no listeners.
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _value;
        public RectTransform handleRect;
        public SliderEvent onValueChanged = new SliderEvent();

        // A change raises onValueChanged.
        public float value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
    }

    public static class SceneManager
    {
        // The scene that the host registered under this name loads at the end of the frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // Stand-in for the video ads service: it initializes only while the network is reachable, an
    // ad is ready while it is initialized and online, and showing a ready ad finishes at once.
    public static class Advertisement
    {
        internal static bool isInitialized;

        private static bool Online
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public static void Initialize(string gameId)
        {
            isInitialized |= Online;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && Online;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[ads] rewarded ad " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
