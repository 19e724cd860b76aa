// Stand-in for Unity's UI components, events, pointer events and scene manager: only what the
// game scripts call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unlike Unity, which finishes the load in a later frame and fires sceneLoaded then, this stub
    /// switches the active scene and fires sceneLoaded at once. A name missing from scenesInBuild
    /// gets buildIndex -1 here, where Unity reports an error instead.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order, as the build settings list them.</summary>
        public static List<string> scenesInBuild = new List<string> { "MainMenu", "GameScene" };

        static Scene active = new Scene { name = scenesInBuild[0], buildIndex = 0 };

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        internal static void Reset()
        {
            active = new Scene { name = scenesInBuild[0], buildIndex = 0 };
            sceneLoaded = null;
        }

        /// <summary>Makes the scene the active one and tells sceneLoaded; this plain form loads no objects.</summary>
        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName, buildIndex = scenesInBuild.IndexOf(sceneName) };
            Debug.Log("LoadScene: " + sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
