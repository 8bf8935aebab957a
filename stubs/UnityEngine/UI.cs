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

        /// <summary>True while the pointer is inside an active RectTransform: sizeDelta pixels centred on the
        /// screen point of its position.</summary>
        public bool IsPointerOverGameObject()
        {
            Vector3 p = Input.mousePosition;
            foreach (RectTransform rt in FindObjectsOfType<RectTransform>())
            {
                Vector3 c = Camera.main.WorldToScreenPoint(rt.position);
                if (System.Math.Abs(p.x - c.x) <= rt.sizeDelta.x / 2 && System.Math.Abs(p.y - c.y) <= rt.sizeDelta.y / 2) return true;
            }
            return false;
        }
    }
}
