// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class BigNeedleWorm : NeedleWorm
{
    public BigNeedleWorm(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    /// <summary>The chunk the worm's needle is stuck in, or null.</summary>
    public BodyChunk impaleChunk;
    /// <summary>How long the needle has been stuck.</summary>
    public float stuckTime;

    public virtual void Swish() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigNeedleWorm self) => { }, this);
}
