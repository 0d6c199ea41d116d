// Stand-in for the Unity engine: Application, the level loads through the host's scenes, the platform and Quit
// (plain, runs without Unity).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        // The scripts only read it.
        public static RuntimePlatform platform { get; } = RuntimePlatform.Android;

        // Kept; the host runs at its own Host.frameTime.
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }

        // Ends the host's loop (Host.quitRequested).
        public static void Quit()
        {
            Host.quitRequested = true;
        }

        // At the end of the frame: destroys what DontDestroyOnLoad does not keep, then builds the level.
        public static void LoadLevel(string name)
        {
            int index = Host.sceneNames.IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Host.levelToLoad = index;
            isLoadingLevel = true;
        }

        // Index into the host's scenes. The level loads at the end of a frame once allowSceneActivation is true.
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation operation = new AsyncOperation();
            operation.level = index;
            Host.loads.Add(operation);
            isLoadingLevel = true;
            return operation;
        }
    }
}
