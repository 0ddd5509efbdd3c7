// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Lizard : AirBreatherCreature
{
    public Lizard(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, AbstractCreature abstractCreature, World world) => { self.lizardParams = abstractCreature.creatureTemplate.breedParameters; self.MakeLizardBody(); if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new AbstractCreatureAI(world, abstractCreature); self.AI = new LizardAI(abstractCreature, world); if (self.HasTongue()) self.tongue = new LizardTongue(self); }, this, abstractCreature, world);
    }
    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => base.Violence(source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus), this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public virtual void Bite(BodyChunk chunk) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, BodyChunk chunk) => { }, this, chunk);
    public virtual void AttemptBite(Creature creature) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, Creature creature) => { }, this, creature);
    public virtual float ActAnimation() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => 0f, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, bool eu) => { self.BaseUpdate(eu); self.ActAndCarry(eu); }, this, eu);
    public virtual void CarryObject(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, bool eu) => { }, this, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => { }, this);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, int st) => { self.BaseStun(st); }, this, st);
    public virtual float GetFrameSpeed(float runSpeed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, float runSpeed) => 0f, this, runSpeed);
    public virtual void SwimBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => { }, this);
    public override void TerrainImpact(int chunk, IntVector2 direction, float speed, bool firstContact) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, int chunk, IntVector2 direction, float speed, bool firstContact) => base.TerrainImpact(chunk, direction, speed, firstContact), this, chunk, direction, speed, firstContact);
    public virtual void EnterAnimation(Lizard.Animation anim, bool forceAnimationChange) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, Lizard.Animation anim, bool forceAnimationChange) => { self.animation = anim; self.timeInAnimation = 0; self.timeToRemainInAnimation = -1; if (anim == Lizard.Animation.Jumping) self.jumpModule?.Jump(); }, this, anim, forceAnimationChange);

    // State the plug-in reads and writes back: plain fields.
    /// <summary>Placed in a room, the lizard gets its graphics module (the drawing itself is not rebuilt).</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        if (graphicsModule == null) graphicsModule = new LizardGraphics(this);
    }

    public LizardAI AI;
    /// <summary>The breed's numbers, from the template.</summary>
    public LizardBreedParams lizardParams;
    public Lizard.Animation animation = Lizard.Animation.Standard;
    public Lizard.MovementAnimation movementAnimation;
    public LizardJumpModule jumpModule;
    public LizardTongue tongue;
    public Color effectColor;
    public int timeInAnimation;
    public int timeToRemainInAnimation = -1;
    public int timeSpentTryingThisMove;
    public MovementConnection followingConnection;
    public MovementConnection lastFollowingConnection;
    public List<MovementConnection> upcomingConnections = new List<MovementConnection>();
    public Vector2? gripPoint;
    public Vector2 limbsAimFor;
    public Vector2 loungeDir;
    public int inAllowedTerrainCounter;
    public bool applyGravity = true;
    public float swim;
    public bool salamanderLurk;
    public int snakeTicker;
    public float straightenOutNeeded;
    public float desperationSmoother;
    public float bodyWiggle;
    public int bodyWiggleCounter;
    public int bubble;
    public float bubbleIntensity;
    public bool biteControlReset;
    public int biteDelay;
    public int grabbedAttackCounter;
    public float jawForcedShut;
    public float lastJawOpen;

    // Values the real game derives from its own simulation; here they hold what was last set.
    public float JawOpen { get; set; }
    /// <summary>The jaw is ready to bite once it is fully open.</summary>
    public bool JawReadyForBite => JawOpen >= 1f;
    public int LegsGripping { get; set; }
    public int NoGripCounter { get; set; }
    public bool IsWallClimber { get; set; }
    public int BodyDirection { get; set; }
    // Multiplying factors: start at the neutral factor 1.
    public float BodyForce { get; set; } = 1f;
    public float BodyWiggleFac { get; set; }
    public float SnakeCoil { get; set; } = 1f;

    public LizardState LizardState => State as LizardState;

    // Movement / attack routines of the real game: not rebuilt here.
    public virtual void FollowConnection(float runSpeed) { }
    public virtual void GripPointBehavior() { }
    public virtual void DamageAttackClosestChunk(Creature creature) { }

    // Plain bodies of the hooked members above.

    /// <summary>Three chunks: head (0, the main chunk), middle (1) and hips (2), joined head-middle, middle-hips and head-hips. Sizes are placeholders.</summary>
    void MakeLizardBody()
    {
        bodyChunks = new BodyChunk[3];
        for (int i = 0; i < bodyChunks.Length; i++)
        {
            bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 8f, 0.3f);
        }
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[]
        {
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[0], chunk2 = bodyChunks[1], distance = 17f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[1], chunk2 = bodyChunks[2], distance = 17f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[0], chunk2 = bodyChunks[2], distance = 34f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
        };
    }

    void BaseUpdate(bool eu) => base.Update(eu);

    /// <summary>A conscious lizard acts and runs its jump module; held Pick up makes a controlled one attempt a bite; a held object is carried.</summary>
    void ActAndCarry(bool eu)
    {
        if (!Consious) return;
        Act();
        jumpModule?.Update();
        if (safariControlled && inputWithDiagonals.HasValue && inputWithDiagonals.Value.pckp && grasps[0] == null) AttemptBite(null);
        if (grasps.Length > 0 && grasps[0] != null) CarryObject(eu);
    }

    /// <summary>The breeds that have a tongue: those with a tongue reach.</summary>
    bool HasTongue() => lizardParams != null && lizardParams.tongueAttackRange > 0f;
    void BaseStun(int st) => base.Stun(st);
}
