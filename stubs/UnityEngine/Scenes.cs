// Stand-in for the Unity engine (the host, not rebuilt): scene loading, and the UI type Page names.
namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        /// <summary>
        /// Unity's Scene also has a name and path.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.buildIndex };

        // loaded at the end of this frame
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { }
}
