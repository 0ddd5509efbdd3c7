// Stand-in for the host game: only the members this plug-in uses; not the real game.

/// <summary>A line of text in a font. Holds its fields; nothing is drawn.</summary>
public partial class FLabel : FFacetElementNode
{
    public string fontName;
    public string text;

    public FLabel(string fontName, string text)
    {
        this.fontName = fontName;
        this.text = text;
        shader = FShader.defaultShader;
    }
}
