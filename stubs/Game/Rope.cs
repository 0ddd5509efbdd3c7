// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>
/// A rope between two points. The stand-in rope runs straight: it does not bend around terrain,
/// so each end connects directly to the other.
/// </summary>
public partial class Rope
{
    public Room room;
    public Vector2 A;
    public Vector2 B;
    public float thickness;
    /// <summary>Debug drawing of the rope, or null.</summary>
    public Rope.RopeDebugVisualizer visualizer;

    public Rope(Room room, Vector2 initA, Vector2 initB, float thickness)
    {
        this.room = room;
        A = initA;
        B = initB;
        this.thickness = thickness;
    }

    /// <summary>Moves the rope's ends.</summary>
    public virtual void Update(Vector2 newA, Vector2 newB)
    {
        A = newA;
        B = newB;
    }

    /// <summary>The point the A end pulls towards.</summary>
    public Vector2 AConnect => B;
    /// <summary>The point the B end pulls towards.</summary>
    public Vector2 BConnect => A;
    /// <summary>Length of the rope from A to B.</summary>
    public float totalLength => Vector2.Distance(A, B);

    /// <summary>Sprites showing the rope for debugging.</summary>
    public partial class RopeDebugVisualizer
    {
        /// <summary>Removes the debug sprites: nothing is drawn here.</summary>
        public virtual void ClearSprites() { }
    }
}
