// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A sprite made of triangles over a list of vertices, optionally with a colour per vertex. Holds its fields; nothing is drawn.</summary>
public partial class TriangleMesh : FSprite
{
    /// <summary>Three vertex indices.</summary>
    public partial class Triangle
    {
        public int a;
        public int b;
        public int c;

        public Triangle(int a, int b, int c)
        {
            this.a = a;
            this.b = b;
            this.c = c;
        }
    }

    public Triangle[] triangles;
    public Vector2[] vertices;
    public Vector2[] UVvertices;
    public bool customColor;
    public Color[] verticeColors;

    /// <summary>A mesh of the given triangles; it has as many vertices as the highest index used + 1.</summary>
    public TriangleMesh(string elementName, Triangle[] tris, bool customColor, bool atlasedImage = false) : base(elementName)
    {
        triangles = tris;
        this.customColor = customColor;
        int count = 0;
        foreach (Triangle t in tris)
            count = Mathf.Max(count, Mathf.Max(t.a, Mathf.Max(t.b, t.c)) + 1);
        vertices = new Vector2[count];
        UVvertices = new Vector2[count];
        if (customColor)
        {
            verticeColors = new Color[count];
            for (int i = 0; i < count; i++)
                verticeColors[i] = Color.white;
        }
    }

    public void MoveVertice(int ind, Vector2 pos) => vertices[ind] = pos;

    /// <summary>
    /// A long strip of segments, four vertices per segment (two pairs across the strip), joined as a
    /// triangle strip; with pointyTip the last segment ends in a single vertex.
    /// </summary>
    public static TriangleMesh MakeLongMesh(int segments, bool pointyTip, bool customColor)
    {
        int count = segments * 4 - (pointyTip ? 1 : 0);
        Triangle[] tris = new Triangle[Mathf.Max(0, count - 2)];
        for (int i = 0; i < tris.Length; i++)
            tris[i] = new Triangle(i, i + 1, i + 2);
        return new TriangleMesh("Futile_White", tris, customColor);
    }
}
