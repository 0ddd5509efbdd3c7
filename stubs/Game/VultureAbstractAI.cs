// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class VultureAbstractAI : AbstractCreatureAI
{
    public VultureAbstractAI(World world, AbstractCreature parent) : base(world, parent) { }

    /// <summary>Whether the vulture may roam to the room: it has to be a room of its world.</summary>
    public bool RoomViableRoamDestination(int room) => world != null && world.GetAbstractRoom(room) != null;
}
