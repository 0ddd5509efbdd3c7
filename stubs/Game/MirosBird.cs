// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class MirosBird : Creature
{
    /// <summary>Five chunks: the body (0-3) and the head (4), with a neck from the body to the head, two legs, its AI and its abstract AI. Sizes are placeholders.</summary>
    public MirosBird(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        bodyChunks = new BodyChunk[5];
        for (int i = 0; i < bodyChunks.Length; i++) bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 10f, 1f);
        neck = new Tentacle { owner = this, connectedChunk = bodyChunks[0], tChunks = new Tentacle.TentacleChunk[4] };
        for (int i = 0; i < neck.tChunks.Length; i++) neck.tChunks[i] = new Tentacle.TentacleChunk(neck, i, (i + 1f) / neck.tChunks.Length, 5f);
        legs = new BirdLeg[] { new BirdLeg(), new BirdLeg() };
        AI = new MirosBirdAI { creature = abstractCreature, creatureLooker = new CreatureLooker { creature = this } };
        if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new MirosBirdAbstractAI(world, abstractCreature);
    }

    /// <summary>The neck starts folded at the head, where the bird is placed.</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        neck.room = placeRoom;
        foreach (Tentacle.TentacleChunk c in neck.tChunks) c.pos = c.lastPos = Head.pos;
    }

    public MirosBirdAI AI;
    public Tentacle neck;
    public BirdLeg[] legs = new BirdLeg[0];
    public Vector2 moveDir;
    public float jawOpen;
    public float jawVel;
    public int jawSlamPause;

    /// <summary>The head is body chunk 4 (the chunk the neck ends in).</summary>
    public BodyChunk Head => bodyChunks[4];

    /// <summary>The creature update, then the bird acts while conscious (a controlled one snaps its jaw shut when Pick up is pressed) and moves its neck.</summary>
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self, bool eu) => { base.Update(eu); if (self.Consious) { self.Act(); if (self.safariControlled && self.inputWithDiagonals?.pckp == true && self.lastInputWithDiagonals?.pckp != true) self.JawSlamShut(); } self.UpdateNeck(); }, this, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void JawSlamShut() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void UpdateNeck() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);

    public partial class BirdLeg
    {
        /// <summary>0 = walking, 1 = running.</summary>
        public float runMode;
    }
}
