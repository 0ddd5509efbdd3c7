// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A named shader for sprites, wrapping an engine shader.</summary>
public partial class FShader
{
    public string name;
    public Shader shader;

    /// <summary>The shader sprites start with.</summary>
    public static readonly FShader defaultShader = new FShader("Basic", null);

    public FShader(string name, Shader shader)
    {
        this.name = name;
        this.shader = shader;
    }

    public static FShader CreateShader(string shaderShortName, Shader shader) => new FShader(shaderShortName, shader);
}
