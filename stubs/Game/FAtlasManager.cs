// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Keeps the loaded atlases and their elements by name. Loading an atlas records its name and, when its
/// data file (the atlas path + ".txt", found through AssetManager.ResolveFilePath) exists, the names of
/// the frames listed in it; no image is read.
/// </summary>
public partial class FAtlasManager
{
    readonly List<FAtlas> atlases = new List<FAtlas>();
    readonly Dictionary<string, FAtlasElement> allElementsByName = new Dictionary<string, FAtlasElement>();

    /// <summary>
    /// Starts with the game's own slugcat face elements: "FaceA" (eyes open) and "FaceB" (blinking)
    /// at frames 0-8, the same with "P" in front for pups, and the dead and stunned faces.
    /// </summary>
    public FAtlasManager()
    {
        FAtlas faces = new FAtlas("slugcatFaces", "slugcatFaces");
        foreach (string prefix in new[] { "", "P" })
        {
            for (int i = 0; i <= 8; i++)
            {
                AddElement(faces, prefix + "FaceA" + i);
                AddElement(faces, prefix + "FaceB" + i);
            }
            AddElement(faces, prefix + "FaceDead");
            AddElement(faces, prefix + "FaceStunned");
        }
        atlases.Add(faces);
    }

    public FAtlas GetAtlasWithName(string name) => atlases.Find(a => a.name == name);

    public FAtlas LoadAtlas(string atlasPath)
    {
        FAtlas existing = GetAtlasWithName(atlasPath);
        if (existing != null)
            return existing;
        FAtlas atlas = new FAtlas(atlasPath, atlasPath);
        string dataPath = AssetManager.ResolveFilePath(atlasPath + ".txt");
        if (dataPath != null && File.Exists(dataPath))
        {
            string text = File.ReadAllText(dataPath);
            foreach (Match m in Regex.Matches(text, "\"([^\"]+)\"\\s*:\\s*\\{\\s*\"frame\""))
            {
                string elementName = m.Groups[1].Value;
                if (elementName.EndsWith(".png"))
                    elementName = elementName.Substring(0, elementName.Length - 4);
                AddElement(atlas, elementName);
            }
        }
        atlases.Add(atlas);
        return atlas;
    }

    /// <summary>Adds a named element to the atlas and to the elements by name.</summary>
    void AddElement(FAtlas atlas, string elementName)
    {
        FAtlasElement element = new FAtlasElement(elementName) { atlas = atlas };
        atlas.elements.Add(element);
        allElementsByName[elementName] = element;
    }

    /// <summary>The element of a loaded atlas with that name, or null.</summary>
    public FAtlasElement GetElementWithName(string elementName) =>
        elementName != null && allElementsByName.TryGetValue(elementName, out FAtlasElement element) ? element : null;
}
