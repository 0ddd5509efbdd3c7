// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.IO;

public partial class AssetManager
{
    /// <summary>
    /// The file or folder a game-relative path names: the copy in the last active mod that has it,
    /// else the path as given.
    /// </summary>
    public static string ResolveFilePath(string path)
    {
        for (int i = ModManager.ActiveMods.Count - 1; i >= 0; i--)
        {
            string modPath = ModManager.ActiveMods[i].path;
            if (string.IsNullOrEmpty(modPath)) continue;
            string candidate = Path.Combine(modPath, path);
            if (File.Exists(candidate) || Directory.Exists(candidate)) return candidate;
        }
        return path;
    }
}
