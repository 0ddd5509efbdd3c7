// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>An echo's presence in a region, centred on its room.</summary>
public partial class GhostWorldPresence
{
    public World world;
    public AbstractRoom ghostRoom;

    public GhostWorldPresence(World world, AbstractRoom ghostRoom)
    {
        this.world = world;
        this.ghostRoom = ghostRoom;
    }

    /// <summary>How strongly a room is touched: 1 in the echo's own room; the falloff elsewhere is not rebuilt (0).</summary>
    public float GhostMode(AbstractRoom room, Vector2 worldPos) => room == ghostRoom ? 1f : 0f;
}
