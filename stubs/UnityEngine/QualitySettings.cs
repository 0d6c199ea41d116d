// Stand-in for the Unity engine: QualitySettings, the project's quality levels (plain, runs without Unity).
namespace UnityEngine
{
    public static class QualitySettings
    {
        // The game's levels, lowest first; FogDisabler shows fog only at "Max".
        private static readonly string[] levels = { "Min", "Max" };

        public static string[] names { get { return (string[])levels.Clone(); } }

        // The player runs at the highest level.
        public static int GetQualityLevel() { return levels.Length - 1; }
    }
}
