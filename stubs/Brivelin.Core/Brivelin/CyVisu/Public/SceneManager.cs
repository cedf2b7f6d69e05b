// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
    /// <summary>The 3D scene of the application.</summary>
    public static class SceneManager
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Prepares the scene at start-up.</summary>
        public static void StartupInitialize()
        {
            IsInitialized = true;
        }
    }
}
