// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PoleMimic : Creature
{
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PoleMimic self) => { }, this);
    /// <summary>The creature update, then the mimic acts while conscious.</summary>
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PoleMimic self, bool eu) => { self.BaseUpdate(eu); if (self.Consious) self.Act(); }, this, eu);

    // State the plug-in reads and writes back: plain fields.
    public PoleMimic.ControlRegion controlRegion = new PoleMimic.ControlRegion();
    public Tentacle tentacle;
    public IntVector2[] tilePositions = new IntVector2[0];
    public Vector2 stickOutDir;
    public Vector2 tipPos;
    public bool tipAttached;
    public bool freeStanding;
    public BodyChunk huntChunk;
    public int huntCounter;
    public int wakeUpCounter;
    public bool wantToWakeUp;
    public float getToGoalForce;
    public int angeredAndAggressive;
    public int mimicDelayCounter;
    public float mimic;
    public float extended;
    public IntVector2 shortCutPos;

    /// <summary>How far the mimic has woken up, 0..1: holds what was last set.</summary>
    public float WakeUp { get; set; }

    /// <summary>The point a controlling player steers the mimic's tip towards.</summary>
    public partial class ControlRegion
    {
        public Vector2 pos;
        public Vector2 drawDebugPos;

        // How far the point moves in a tick. A placeholder.
        const float StepPerTick = 10f;

        /// <summary>The point moves along the stick input by StepPerTick each tick.</summary>
        public void Update(Player.InputPackage? input)
        {
            if (input.HasValue) pos += new Vector2(input.Value.x, input.Value.y) * StepPerTick;
        }
    }

    /// <summary>Two chunks: the tip (0, the main chunk) and the base on the pole (1), and the tentacle from the base. Sizes are placeholders.</summary>
    public PoleMimic(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 5f, 0.1f), new BodyChunk(this, 1, default(Vector2), 5f, 0.1f) };
        tentacle = new Tentacle { owner = this, connectedChunk = bodyChunks[1] };
        tentacle.tChunks = new[] { new Tentacle.TentacleChunk(tentacle, 0, 1f, 5f) };
    }

    /// <summary>The tentacle reaches through the room the mimic is placed in.</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        tentacle.room = placeRoom;
    }

    void BaseUpdate(bool eu) => base.Update(eu);
}
