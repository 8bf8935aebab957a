// Stand-in for Unity's UI, scene and event modules: UnityEngine.UI.Text, UnityEngine.SceneManagement and
// UnityEngine.EventSystems.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.s_SceneName }; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The scene's EventSystem.</summary>
        public static EventSystem current
        {
            get
            {
                EventSystem[] all = FindObjectsOfType<EventSystem>();
                return all.Length > 0 ? all[0] : null;
            }
        }

        /// <summary>True while the pointer is inside an active RectTransform.</summary>
        public bool IsPointerOverGameObject()
        {
            foreach (RectTransform rt in FindObjectsOfType<RectTransform>())
            {
                if (rt.Contains(Input.mousePosition)) return true;
            }
            return false;
        }
    }
}
