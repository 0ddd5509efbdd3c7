// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class MirosBird : Creature
{
    public MirosBird(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    public MirosBirdAI AI;
    public Tentacle neck;
    public BirdLeg[] legs = new BirdLeg[0];
    public Vector2 moveDir;
    public float jawOpen;
    public float jawVel;
    public int jawSlamPause;

    /// <summary>The head is body chunk 4 (the chunk the neck ends in).</summary>
    public BodyChunk Head => bodyChunks[4];

    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self, bool eu) => base.Update(eu), this, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void JawSlamShut() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void UpdateNeck() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);

    public partial class BirdLeg
    {
        /// <summary>0 = walking, 1 = running.</summary>
        public float runMode;
    }
}
