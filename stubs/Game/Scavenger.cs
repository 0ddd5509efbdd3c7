// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Scavenger : Creature
{
    public Scavenger(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        bodyChunks = new BodyChunk[3];
        for (int i = 0; i < bodyChunks.Length; i++) bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 9f, 0.5f);
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[]
        {
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[0], chunk2 = bodyChunks[1], distance = 20f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[0], chunk2 = bodyChunks[2], distance = 15f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
        };
        if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new ScavengerAbstractAI(world, abstractCreature);
        AI = new ScavengerAI(abstractCreature, world);
        occupyTile = new IntVector2(-1, -1);
    }

    // ----- state the plug-in reads and writes (plain fields) -----
    /// <summary>The scavenger's AI: the one set here, else its abstract AI's realized AI.</summary>
    public ScavengerAI AI
    {
        get => ai ?? abstractCreature?.abstractAI?.RealAI as ScavengerAI;
        set => ai = value;
    }
    ScavengerAI ai;

    /// <summary>The animation being played, or null.</summary>
    public ScavengerAnimation animation;
    public MovementMode movMode;
    public int moveModeChangeCounter;
    public bool moving;
    public bool drop;
    public float flip;
    public float visionFactor;
    public float narrowVision;
    public float dodgeSkill;
    public float blockingSkill;
    public int dodgeDelay;
    public float reflexBuildUp;
    public int footingCounter;
    public int commitToMoveCounter;
    public int commitedMoveFollowChunk;
    public MovementConnection commitedToMove;
    public MovementConnection shortcutComingUp;
    public List<MovementConnection> connections = new List<MovementConnection>();
    public IntVector2 occupyTile;
    public bool climbingUpComing;
    public Vector2? swingPos;
    public Vector2? nextSwingPos;
    public float swingRadius;
    public int swingClimbCounter;
    public int swingingForbidden;
    public int swingArm;
    public Vector2? knucklePos;
    public int notFollowingPathToCurrentGoalCounter;
    public List<IntVector2> pastPositions = new List<IntVector2>();
    public int stuckCounter;
    public int ghostCounter;
    public int grabbedAttackCounter;
    public int jumpCounter;
    public int addDelay;
    public int spin;

    /// <summary>Whether this is an elite scavenger (read from its creature type).</summary>
    public bool Elite => Template != null && Template.type == DLCSharedEnums.CreatureTemplateType.ScavengerElite;
    /// <summary>Whether this is the scavenger king (read from its creature type).</summary>
    public bool King => Template != null && Template.type == global::MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing;

    // ----- what the real game works out (movement, vision, combat): neutral values here -----
    public bool AllowIdleMoves => false;
    public bool Pointing => false;
    public bool Rummaging => false;
    public float LittleStuck => 0f;
    public float ReallyStuck => 0f;
    public float Injured => 0f;
    public float MovementSpeed => 0f;
    public Vector2 HeadLookDir => default(Vector2);
    public Vector2 HeadLookPoint => default(Vector2);
    /// <summary>The tile of the first listed path step; the held tile when none is listed.</summary>
    public IntVector2 NextTile => connections.Count > 0 ? connections[0].DestTile : occupyTile;

    /// <summary>Whether a steered scavenger points (hooked by getter detours; plain: false).</summary>
    public bool IsControlPointing => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => false, this);

    public bool BallisticCollision(Vector2 checkPos, Vector2 weaponLastPos, Vector2 weaponPos, float rad, float weaponGravity) => false;
    public float CrossHeight(float x, Vector2 weaponLastPos, Vector2 weaponPos, float weaponGravity) => 0f;
    public bool OutOfDanger(Vector2 weaponLastPos, Vector2 weaponPos, Vector2[] chunkPositions, float rad, float weaponGravity) => false;
    public bool SwimTile(IntVector2 tile) => false;
    public bool TileLegalForSwinging(IntVector2 tile) => false;
    public bool KnucklePosLegal(Vector2? pos) => false;
    public void CombatUpdate() { }
    public void GetUnstuckRoutine() { }
    public void JumpingUpdate() { }
    public void Swing() { }
    public void TightClimbing(MovementConnection followingConnection, bool narrow) { }
    public void MeleeGetFree(Creature wielder, bool eu) { }
    public void PlacedGrabbedObjectInCorrectContainer(PhysicalObject obj, int grasp) { }

    // ----- inventory bookkeeping -----
    /// <summary>Grabs the object into the first free grasp (through <see cref="Grab"/>); nothing when all are full.</summary>
    public void PickUpAndPlaceInInventory(PhysicalObject obj, bool pacifying)
    {
        if (obj == null || grasps == null) return;
        for (int i = 0; i < grasps.Length; i++)
        {
            if (grasps[i] == null)
            {
                Grab(obj, i, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 0.5f, false, pacifying);
                return;
            }
        }
    }

    /// <summary>With the main hand empty, moves the first held item into it (through <see cref="MoveItemBetweenGrasps"/>).</summary>
    public void CycleItemIntoPrimaryHand()
    {
        if (grasps == null || grasps.Length == 0 || grasps[0] != null) return;
        for (int i = 1; i < grasps.Length; i++)
        {
            if (grasps[i] != null)
            {
                MoveItemBetweenGrasps(grasps[i].grabbed, i, 0);
                return;
            }
        }
    }

    /// <summary>Rotates the held items one hand down: grasp i takes grasp i+1's item, the last takes grasp 0's.</summary>
    public void ControlCycleInventory()
    {
        if (grasps == null || grasps.Length < 2) return;
        Creature.Grasp first = grasps[0];
        for (int i = 0; i < grasps.Length - 1; i++)
        {
            grasps[i] = grasps[i + 1];
        }
        grasps[grasps.Length - 1] = first;
        for (int i = 0; i < grasps.Length; i++)
        {
            if (grasps[i] != null) grasps[i].graspUsed = i;
        }
    }

    public override bool Grab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => base.Grab(obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying), this, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
    public virtual void FlyingWeapon(Weapon weapon) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Weapon weapon) => { }, this, weapon);
    public virtual void LookForItemsToPickUp() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    /// <summary>
    /// This stub always gives the default connection and never consults a path, while the game's
    /// FollowPath works out the next movement step from origin.
    /// </summary>
    public virtual MovementConnection FollowPath(WorldCoordinate origin, bool actuallyFollowingThisPath) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, WorldCoordinate origin, bool actuallyFollowingThisPath) => default(MovementConnection), this, origin, actuallyFollowingThisPath);
    /// <summary>
    /// Throwing does nothing in this stub; in the game it sends the object in the main hand flying
    /// in throwDir.
    /// </summary>
    public virtual void Throw(Vector2 throwDir) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Vector2 throwDir) => { }, this, throwDir);
    /// <summary>
    /// The game's Update also handles footing, swimming, vision and other per-tick work, none of
    /// which happens in this stub; here it is only the creature's base update, then Act when
    /// conscious.
    /// </summary>
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, bool eu) => { self.BaseUpdate(eu); if (self.Consious) self.Act(); }, this, eu);
    public virtual void MoveItemBetweenGrasps(PhysicalObject obj, int fromGrasp, int toGrasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, PhysicalObject obj, int fromGrasp, int toGrasp) => self.MoveGraspEntry(fromGrasp, toGrasp), this, obj, fromGrasp, toGrasp);
    /// <summary>A throw with no aim position: the three-argument throw with none.</summary>
    public virtual void TryThrow(BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType) => TryThrow(aimChunk, violenceType, null);
    public virtual void TryThrow(BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType, Vector2? aimPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType, Vector2? aimPosition) => { }, this, aimChunk, violenceType, aimPosition);
    public override void GraphicsModuleUpdated(bool actuallyViewed, bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, bool actuallyViewed, bool eu) => base.GraphicsModuleUpdated(actuallyViewed, eu), this, actuallyViewed, eu);
    /// <summary>
    /// In this stub Act only runs the AI and the current animation; the game's Act also moves the
    /// scavenger (running, climbing, swinging, jumping), which nothing here does, so movement
    /// fields such as connections or swingPos change only when set from outside.
    /// </summary>
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => self.PlainAct(), this);
    public virtual void JumpLogicUpdate() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public virtual void InitiateJump(Scavenger.JumpFinder jump, int jumpTime) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Scavenger.JumpFinder jump, int jumpTime) => { }, this, jump, jumpTime);
    public virtual void Jump() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => base.Violence(source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus), this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);

    void BaseUpdate(bool eu) => base.Update(eu);

    /// <summary>Plain body of <see cref="Act"/>: the AI thinks, then the animation plays while it continues and is dropped when it stops.</summary>
    void PlainAct()
    {
        AI?.Update();
        if (animation == null) return;
        if (!animation.Continue) animation = null;
        else animation.Update();
    }

    /// <summary>Plain body of <see cref="MoveItemBetweenGrasps"/>: the grasp at fromGrasp becomes grasp toGrasp when that one is free.</summary>
    void MoveGraspEntry(int fromGrasp, int toGrasp)
    {
        if (grasps == null || fromGrasp < 0 || fromGrasp >= grasps.Length || toGrasp < 0 || toGrasp >= grasps.Length) return;
        if (grasps[fromGrasp] == null || grasps[toGrasp] != null) return;
        grasps[toGrasp] = grasps[fromGrasp];
        grasps[toGrasp].graspUsed = toGrasp;
        grasps[fromGrasp] = null;
    }
}
