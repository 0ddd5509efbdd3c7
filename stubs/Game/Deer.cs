// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Deer : Creature
{
    /// <summary>Five body chunks and the antlers, and its AI with a stuck tracker and path finder. Sizes are placeholders.</summary>
    public Deer(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        bodyChunks = new BodyChunk[5];
        for (int i = 0; i < bodyChunks.Length; i++) bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 15f, 2f);
        antlers = new BodyChunk(this, bodyChunks.Length, default(Vector2), 30f, 0.5f);
        AI = new DeerAI { creature = abstractCreature, stuckTracker = new StuckTracker() };
        AI.pathFinder = new DeerPather { AI = AI };
    }

    /// <summary>The antlers are placed with the body, and the deer gets its graphics module.</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        antlers.HardSetPosition(mainBodyChunk.pos);
        if (graphicsModule == null) graphicsModule = new GraphicsModule(this, false);
    }

    public DeerAI AI;
    /// <summary>The antler chunk players can hold on to.</summary>
    public BodyChunk antlers;
    public List<PlayerInAntlers> playersInAntlers = new List<PlayerInAntlers>();
    public Vector2 moveDirection;
    public float flipDir;
    public float lastControlX;
    public float resting;
    public float preferredHeight;
    public float nextFloorHeight;
    public float enterRoomForcePush;
    public bool stayStill;
    public bool wormGrassBelow;
    public int violenceReaction;
    public int controlledRoarCounter;
    public PhysicalObject eatObject;
    public int eatCounter;

    // Values the real game derives from the deer's body and terrain; here they hold what is set.
    public bool Kneeling { get; set; }
    public float CloseToEdge { get; set; }
    public float GetUnstuckForce { get; set; }

    /// <summary>The creature update, then the deer acts while conscious; the support and forward power its legs give are not simulated (none).</summary>
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu) => { base.Update(eu); if (self.Consious) self.Act(eu, 0f, 0f); }, this, eu);
    public virtual void Act(bool eu, float support, float forwardPower) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu, float support, float forwardPower) => { }, this, eu, support, forwardPower);
}
