// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A four-cornered sprite whose corners can be moved and coloured one by one. Holds its fields; nothing is drawn.</summary>
public partial class CustomFSprite : FSprite
{
    public Vector2[] vertices = new Vector2[4];
    public Color[] verticeColors = { Color.white, Color.white, Color.white, Color.white };

    public CustomFSprite(string elementName) : base(elementName) { }

    public void MoveVertice(int ind, Vector2 pos) => vertices[ind] = pos;
}
