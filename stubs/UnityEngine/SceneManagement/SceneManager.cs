// Stand-in for the Unity engine: SceneManager, Scene and LoadSceneMode over the scenes the host registers
// with EngineLoop.RegisterScene. Loads happen on a later frame (see EngineLoop).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly int m_Index; readonly string m_Name;
        internal Scene(int index, string name) { m_Index = index; m_Name = name ?? ""; }
        public int buildIndex => m_Index;
        public string name => m_Name;
        public static bool operator ==(Scene a, Scene b) => a.m_Index == b.m_Index;
        public static bool operator !=(Scene a, Scene b) => a.m_Index != b.m_Index;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => m_Index;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => EngineLoop.s_ActiveScene;

        public static void LoadScene(int sceneBuildIndex) => EngineLoop.RequestLoad(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineLoop.RequestLoad(sceneBuildIndex);

        /// <summary>
        /// This always reports LoadSceneMode.Single, since loads here take only a build index.
        /// Unity passes the mode the load actually used.
        /// </summary>
        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (Delegate d in sceneLoaded.GetInvocationList())
                try { ((UnityAction<Scene, LoadSceneMode>)d)(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
        }
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
