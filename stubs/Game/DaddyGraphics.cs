// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class DaddyGraphics : GraphicsModule
{
    public DaddyGraphics(PhysicalObject ow) : base(ow, false) { }

    /// <summary>A tentacle touched a tracked creature at a position; only drawing reacts to it.</summary>
    public void TentOwnerFeelSomethingWithTentacle(Tracker.CreatureRepresentation rep, Vector2 pos) { }
}
