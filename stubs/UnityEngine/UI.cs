// Stand-in for the Unity engine's UI (Text, Image, Slider), EventSystems pointer handlers and UnityEvents:
// components that hold what the scripts set, drawing nothing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;

        /// <summary>Clamped to minValue..maxValue; a change is sent to onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                var v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

        public void Invoke(T0 arg0) { foreach (var call in m_Calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Carries no data, unlike Unity's PointerEventData, which holds the pointer position, button
    /// and more.
    /// </summary>
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Logs the event and its parameters; nothing is sent.</summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            foreach (var kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
            Debug.Log("Analytics " + customEventName + " {" + string.Join(", ", parts) + "}");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads the host's registered scenes (see Host.RegisterScene); a load completes in the next frames.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Host.s_Active; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.QueueLoad(Host.IndexOf(sceneName), mode).progress = 0.9f; }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Host.QueueLoad(sceneBuildIndex, mode).progress = 0.9f; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.QueueLoad(Host.IndexOf(sceneName), LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.QueueLoad(sceneBuildIndex, LoadSceneMode.Single); }
    }

    public static class SceneUtility
    {
        /// <summary>The build index of the registered scene with this name, or -1.</summary>
        public static int GetBuildIndexByScenePath(string scenePath) { return Host.s_Scenes.FindIndex(s => s.name == scenePath); }
    }
}
