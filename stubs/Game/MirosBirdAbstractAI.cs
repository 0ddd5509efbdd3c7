// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MirosBirdAbstractAI : AbstractCreatureAI
{
    public MirosBirdAbstractAI(World world, AbstractCreature parent) : base(world, parent) { }

    /// <summary>Names of the rooms a Miros bird may always enter (none in the stand-in).</summary>
    public static string[] UGLYHARDCODEDALLOWEDROOMS = new string[0];

    /// <summary>Rooms the region data allows for Miros birds: those its world's region names.</summary>
    public List<string> GetDehardcodedRooms() => world.region.mirosBirdRooms;
}
