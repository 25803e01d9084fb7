// Stand-in for the Unity engine's UI, scene-management, events and networking modules: a plain
// stand-in. Nothing is drawn; Text and Image keep what the scripts set. UnityEngine.Networking is
// only named by the scripts, so it stays empty.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Clamped to 0..1, as Unity's is.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }

        public static void LoadSceneAsync(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.Networking
{
}
