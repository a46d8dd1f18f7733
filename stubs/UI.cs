// Stand-in for the Unity engine (UnityEngine.Events, .EventSystems, .UI, .SceneManagement, .Playables) and TextMesh Pro (TMPro).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();

        internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(remap).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This stub carries no data, unlike Unity's PointerEventData, which holds the pointer
    /// position, the pressed button and other press state.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
        /// <summary>
        /// This stub looks the image up with GetComponent and cannot be set, unlike Unity, where
        /// image returns the target graphic as an Image and can be assigned.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Scrollbar : Behaviour
    {
        private float scrollValue;

        public float value { get => scrollValue; set => scrollValue = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene = "";
        private static string pendingScene;
        private static AsyncOperation pendingOperation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string name, Action build) => builders[name] = build;
        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string name)
        {
            pendingScene = name;
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            pendingScene = name;
            // Progress is set to 0.9 at once here, unlike Unity, where it climbs during loading
            // and only reaches 0.9 once loading is done.
            pendingOperation = new AsyncOperation { progress = 0.9f };
            return pendingOperation;
        }

        internal static void Update()
        {
            if (pendingScene == null || pendingOperation != null && !pendingOperation.allowSceneActivation)
                return;
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject root in Engine.roots.Where(r => !r.keep).ToArray())
                Engine.DestroyNow(root);
            activeScene = name;
            List<GameObject> before = Engine.roots.ToList();
            Engine.suspended++;
            try
            {
                builders[name]();
            }
            finally
            {
                Engine.suspended--;
            }
            foreach (GameObject root in Engine.roots.Except(before).ToArray())
                Engine.Awaken(root);
            if (operation != null)
            {
                operation.progress = 1;
                operation.isDone = true;
            }
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            Engine.FlushDestroy();
        }

        internal static void Reset()
        {
            builders.Clear();
            activeScene = "";
            pendingScene = null;
            pendingOperation = null;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Playables
{
    /// <summary>
    /// This stub has an empty body, unlike Unity's PlayableDirector, which plays, pauses and stops
    /// a playable asset.
    /// </summary>
    public class PlayableDirector : Behaviour
    {
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
