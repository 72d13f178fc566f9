// Stand-in for Unity's UI components (UnityEngine.UI) and SceneManager: they keep their state so
// that the host can read it back; a scene is loaded by Engine at the end of the frame.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
        float max = 1f;

        /// <summary>As in Unity, a new maximum keeps value within 0 and itself.</summary>
        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = System.Math.Clamp(this.value, 0, max);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
