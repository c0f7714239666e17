// Stand-in for Unity's UnityEngine.SceneManagement (not the real engine): scenes are built by builders registered with Host.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int readyFrame;
        internal bool ready;
        internal bool done;

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone => done;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        // Carried out at the end of the frame.
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName, null);

        // Ready at the end of the next frame; carried out at the end of the first ready frame that allows activation.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { readyFrame = Time.frameCount + 1 };
            Host.RequestLoad(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene(Host.activeScene);
    }
}
