// Stand-in for the host game: only the members this plug-in uses; not the real game.

/// <summary>A sprite showing one atlas element. Holds its fields; nothing is drawn.</summary>
public partial class FSprite : FFacetElementNode
{
    public float anchorX = 0.5f;
    public float anchorY = 0.5f;

    /// <summary>A sprite of the named element (an element of a loaded atlas, or a new element of that name).</summary>
    public FSprite(string elementName, bool quadType = true)
    {
        SetElementByName(elementName);
        shader = FShader.defaultShader;
    }

    /// <summary>Shows the named element: the loaded atlas element of that name, or a new element of that name.</summary>
    public void SetElementByName(string elementName)
    {
        element = Futile.atlasManager.GetElementWithName(elementName) ?? new FAtlasElement(elementName);
    }
}
