// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A node drawn from an atlas element with a shader and a colour. Nothing is drawn.</summary>
public partial class FFacetElementNode : FNode
{
    public FAtlasElement element;
    public FShader shader;
    public Color color = Color.white;
}
