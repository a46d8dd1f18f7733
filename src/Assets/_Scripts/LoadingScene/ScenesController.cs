/*
 * Scene name constants plus static helpers for changing scenes. LoadScene switches at once through
 * SceneManager, and each name must match a scene in the build. LoadSceneAsync passes the name to
 * LoadingScreen, which has to be assigned before it is called. LastActiveScene is only stored
 * here.
 */
using UnityEngine.SceneManagement;

namespace MelsaVo
{
    public static class Scenes
    {
        public const string Loader = "Loader";
        public const string Title = "Title";
        public const string Map = "Map";
        public const string Gameplay = "Gameplay";
        public const string Minigame = "Minigame";
        public const string Trophies = "Trophies";
    }

    public static class ScenesController
    {
        private static LoadingScreen loadingScreen;
        private static string lastActiveScene;

        public static LoadingScreen LoadingScreen { get => loadingScreen; set => loadingScreen = value; }
        public static string LastActiveScene { get => lastActiveScene; set => lastActiveScene = value; }

        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadSceneAsync(string name)
        {
            LoadingScreen.Load(name);
        }

        public static string GetActiveSceneName()
        {
            return SceneManager.GetActiveScene().name;
        }
    }
}
