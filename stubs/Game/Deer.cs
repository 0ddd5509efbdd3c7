// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Deer : Creature
{
    public Deer(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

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

    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu) => base.Update(eu), this, eu);
    public virtual void Act(bool eu, float support, float forwardPower) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu, float support, float forwardPower) => { }, this, eu, support, forwardPower);
}
