// Stand-in for the game engine (UnityEngine): scene loading over the scenes that the start registers
// with Player.RegisterScene (build index = registration order). A load destroys every root object not
// kept with DontDestroyOnLoad, then runs the scene's builder.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_Index;
        public int buildIndex { get { return m_Index; } }
        public string name { get { return m_Index >= 0 && m_Index < Player.s_Scenes.Count ? Player.s_Scenes[m_Index].Key : ""; } }
    }

    public static class SceneManager
    {
        internal static int s_Active = -1;

        public static Scene GetActiveScene() { return new Scene { m_Index = s_Active }; }

        public static void LoadScene(string sceneName) { LoadScene(Player.SceneIndex(sceneName)); }

        // Outside a frame (the start) at once; inside a frame at its end, as the engine does.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Player.InFrame) Player.s_SceneLoads.Add(new AsyncOperation { m_Scene = sceneBuildIndex, progress = 0.9f });
            else Player.LoadSceneNow(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Player.SceneIndex(sceneName)); }

        // Progress reaches 0.9 at the end of a frame; the scene is built at the end of the first frame
        // in which allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { m_Scene = sceneBuildIndex };
            Player.s_SceneLoads.Add(op);
            return op;
        }
    }
}
