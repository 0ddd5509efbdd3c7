// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class EggBug : InsectoidCreature
{
    public EggBug(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    /// <summary>Placed in a room, the bug gets its graphics module (the drawing itself is not rebuilt).</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        if (graphicsModule == null) graphicsModule = new EggBugGraphics(this);
    }

    public virtual void DropEggs() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (EggBug self) => { }, this);
}
