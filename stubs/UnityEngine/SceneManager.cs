// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene by name.
namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        // The open scene's objects are gone, but those passed to DontDestroyOnLoad.
        public static void LoadScene(string sceneName) {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene() {
            return new Scene { name = Engine.sceneName };
        }
    }
}
