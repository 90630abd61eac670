// Stand-in for Unity's SceneManager, Application and Resources: a scene is a builder the host
// registers; a load takes effect at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Host.pendingScene = name;
        public static void LoadScene(int index) => Host.pendingScene = Host.NameOf(index);
        public static Scene GetActiveScene() => Host.active;
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;

        /// <summary>Progress rises to 0.9 over frames; then the scene loads and the operation is done.</summary>
        internal void Tick()
        {
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.05f); return; }
            if (!allowSceneActivation) return;
            Host.loads.Remove(this);
            if (scene != null) Host.Load(scene);
            progress = 1f;
            isDone = true;
        }
    }

    public static class Application
    {
        public static string companyName => Environment.GetEnvironmentVariable("UNITY_COMPANY_NAME") ?? "DefaultCompany";
        public static int loadedLevel => Host.active.buildIndex;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void OpenURL(string url)
        {
            Host.Urls.Add(url);
            Debug.Write("OpenURL " + url);
        }
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing is unloaded and the operation is finished at once, whereas Unity frees unused
        /// assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }
}
