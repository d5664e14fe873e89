// Stand-in of the Unity engine, not Unity itself: scene loading by name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The named scene replaces the current one before the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Print("LoadScene(" + sceneName + ")");
            Engine.pendingScene = sceneName;
        }
    }
}
