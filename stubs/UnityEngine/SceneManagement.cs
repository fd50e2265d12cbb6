// Stand-in for Unity's UnityEngine.SceneManagement: scenes are C# builders registered by name.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Registers the builder of a scene (creates its objects; Awake/OnEnable follow once it returns).</summary>
        public static void Register(string name, Action builder) { Engine.RegisterScene(name, builder); }

        /// <summary>At the end of the current frame, or at once outside a frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
