// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>An object a creature can pick up: here one small body chunk.</summary>
public partial class PlayerCarryableItem : PhysicalObject
{
    public PlayerCarryableItem(AbstractPhysicalObject abstractPhysicalObject) : base(abstractPhysicalObject)
    {
        // One chunk the size of a small hand-held object.
        bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 5f, 0.07f) };
    }

    protected PlayerCarryableItem() : this(null) { }
}
