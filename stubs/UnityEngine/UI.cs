// Stand-in for Unity, not Unity: UI and scene loading.
namespace UnityEngine.UI {
    public class Image : Component { public Material material = new(); }

    public class Text : Component { public string text = ""; }

    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The host builds the scene, as from a scene file.
        public static System.Action<string> build;

        /// <summary>
        /// Immediate here; Unity loads next frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            foreach (var g in Engine.objects.ToArray())
                Object.Destroy(g);
            build(sceneName);
        }
    }
}
