// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Creature : PhysicalObject
{
    public AbstractCreature abstractCreature;
    /// <summary>The hands (or jaws); a null entry is a free grasp.</summary>
    public Creature.Grasp[] grasps = new Creature.Grasp[0];
    public bool dead;
    public int stun;
    public int blind;
    public int deaf;
    public int mainBodyChunkIndex;
    public AbstractCreature killTag;
    public int killTagCounter;
    public IntVector2? enteringShortCut;
    public bool inShortcut;
    public int shortcutDelay;
    public int newToRoomInvinsibility;
    public WorldCoordinate lastCoord;
    public WorldCoordinate NPCTransportationDestination;
    public Player.InputPackage? inputWithDiagonals;
    public Player.InputPackage? lastInputWithDiagonals;
    public Player.InputPackage? inputWithoutDiagonals;
    public Player.InputPackage? lastInputWithoutDiagonals;

    public Creature(AbstractCreature abstractCreature, World world) : base(abstractCreature)
    {
        this.abstractCreature = abstractCreature;
        if (abstractCreature != null)
        {
            abstractCreature.realizedCreature = this;
            if (abstractCreature.creatureTemplate != null)
            {
                grasps = new Creature.Grasp[abstractCreature.creatureTemplate.grasps];
            }
            lastCoord = abstractCreature.pos;
        }
    }

    protected Creature() : this(null, null) { }

    public CreatureTemplate Template => abstractCreature?.creatureTemplate;

    public CreatureState State => abstractCreature?.state;

    public BodyChunk mainBodyChunk => mainBodyChunkIndex < bodyChunks.Length ? bodyChunks[mainBodyChunkIndex] : null;

    public bool Stunned => stun > 0;

    public bool Consious => !dead && stun <= 0;

    public bool Blinded => blind > 0;

    /// <summary>True when a player steers the creature in safari mode, which the game has only with the MSC content.</summary>
    public bool safariControlled => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => ModManager.MSC && self.abstractCreature != null && self.abstractCreature.controlled, this);

    public bool GrabbedByDaddyCorruption { get; set; }

    public virtual Vector2 DangerPos => mainBodyChunk.pos;

    public virtual Vector2 VisionPoint => mainBodyChunk.pos;

    /// <summary>The tile the creature is on: its room tile when in a room, else its abstract position.</summary>
    public WorldCoordinate coord
    {
        get
        {
            if (room != null && mainBodyChunk != null)
            {
                return room.GetWorldCoordinate(mainBodyChunk.pos);
            }
            return abstractCreature != null ? abstractCreature.pos : default(WorldCoordinate);
        }
    }

    /// <summary>Kept on the abstract creature.</summary>
    public float Hypothermia
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => self.abstractCreature != null ? self.abstractCreature.Hypothermia : 0f, this);
        set
        {
            if (abstractCreature != null)
            {
                abstractCreature.Hypothermia = value;
            }
        }
    }

    public virtual Color ShortCutColor() => new Color(1f, 1f, 1f);

    public void Blind(int blnd)
    {
        blind = Math.Max(blind, blnd);
    }

    public void Deafen(int df)
    {
        deaf = Math.Max(deaf, df);
    }

    public void SetKillTag(AbstractCreature killer)
    {
        killTag = killer;
        killTagCounter = 0;
    }

    /// <summary>Releases the grasp in that hand: the grasp leaves grasps[] and the object's grabbedBy.</summary>
    public virtual void ReleaseGrasp(int grasp)
    {
        if (grasp < 0 || grasp >= grasps.Length || grasps[grasp] == null)
        {
            return;
        }
        grasps[grasp].Release();
    }

    public virtual void GrabbedObjectSnatched(PhysicalObject grabbedObject, Creature thief)
    {
    }

    public virtual bool AllowableControlledAIOverride(MovementConnection.MovementType movType) => false;

    public virtual void Stun(int st)
    {
        stun = Math.Max(stun, st);
    }

    public virtual void Grabbed(Creature.Grasp grasp) { }
    public virtual void SafariControlInputUpdate(int playerIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, int playerIndex) => { self.ReadSafariInput(playerIndex); }, this, playerIndex);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, bool eu) => { self.CreatureCountersUpdate(eu); if (self.safariControlled) self.SafariControlInputUpdate(0); }, this, eu);
    public virtual void Die() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => { self.CreatureDie(); }, this);
    public override void NewRoom(Room newRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, Room newRoom) => base.NewRoom(newRoom), this, newRoom);
    public virtual void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => { self.CreatureViolence(source, damage); }, this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public virtual void SpitOutOfShortCut(IntVector2 pos, Room newRoom, bool spitOutAllSticks) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, IntVector2 pos, Room newRoom, bool spitOutAllSticks) => { self.inShortcut = false; foreach (BodyChunk chunk in self.bodyChunks) chunk.HardSetPosition(newRoom.MiddleOfTile(pos)); }, this, pos, newRoom, spitOutAllSticks);
    public virtual void SuckedIntoShortCut(IntVector2 entrancePos, bool carriedByOther) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, IntVector2 entrancePos, bool carriedByOther) => { self.inShortcut = true; self.enteringShortCut = null; }, this, entrancePos, carriedByOther);
    public virtual bool Grab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => self.CreatureGrab(obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying), this, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
    public virtual void LoseAllGrasps() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => { self.CreatureLoseAllGrasps(); }, this);

    // Plain bodies of the hooked methods above.

    /// <summary>Counts the per-tick counters down (stun, blindness, deafness, shortcut delay, new-room grace) and the kill tag age up.</summary>
    void CreatureCountersUpdate(bool eu)
    {
        evenUpdate = eu;
        if (stun > 0) stun--;
        if (blind > 0) blind--;
        if (deaf > 0) deaf--;
        if (shortcutDelay > 0) shortcutDelay--;
        if (newToRoomInvinsibility > 0) newToRoomInvinsibility--;
        if (killTag != null) killTagCounter++;
    }

    /// <summary>A safari-steered creature takes that player's controller input as its own; last tick's input is kept.</summary>
    void ReadSafariInput(int playerIndex)
    {
        lastInputWithDiagonals = inputWithDiagonals;
        lastInputWithoutDiagonals = inputWithoutDiagonals;
        inputWithDiagonals = RWInput.PlayerInput(playerIndex);
        inputWithoutDiagonals = inputWithDiagonals;
    }

    void CreatureDie()
    {
        dead = true;
        if (State != null)
        {
            State.alive = false;
        }
    }

    /// <summary>Takes the damage, divided by the kind's damage resistance, off a health state's health; the source's creature becomes the kill tag.</summary>
    void CreatureViolence(BodyChunk source, float damage)
    {
        if (source != null && source.owner is Creature attacker && attacker.abstractCreature != null)
        {
            SetKillTag(attacker.abstractCreature);
        }
        if (State is HealthState health)
        {
            health.health -= damage / Template.baseDamageResistance;
        }
    }

    /// <summary>
    /// Puts a new grasp in grasps[graspUsed] and in the object's grabbedBy. Another creature's grasp on
    /// the object that cannot share with this one is released when this grasp is more dominant (or
    /// equally dominant with overrideEquallyDominant); otherwise the grab fails.
    /// </summary>
    bool CreatureGrab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying)
    {
        if (obj == null || graspUsed < 0 || graspUsed >= grasps.Length || obj.slatedForDeletetion)
        {
            return false;
        }
        if (chunkGrabbed < 0 || chunkGrabbed >= obj.bodyChunks.Length)
        {
            chunkGrabbed = 0;
        }
        List<Creature.Grasp> toRelease = new List<Creature.Grasp>();
        foreach (Creature.Grasp other in obj.grabbedBy)
        {
            if (other.grabber == this || CanShare(other.shareability, shareability))
            {
                continue;
            }
            if (other.dominance > dominance || (other.dominance == dominance && !overrideEquallyDominant))
            {
                return false;
            }
            toRelease.Add(other);
        }
        foreach (Creature.Grasp other in toRelease)
        {
            Creature thief = this;
            Creature loser = other.grabber;
            other.Release();
            loser?.GrabbedObjectSnatched(obj, thief);
        }
        if (grasps[graspUsed] != null)
        {
            ReleaseGrasp(graspUsed);
        }
        Creature.Grasp grasp = new Creature.Grasp(this, obj, graspUsed, chunkGrabbed, shareability, dominance, pacifying);
        grasps[graspUsed] = grasp;
        obj.grabbedBy.Add(grasp);
        if (abstractCreature != null && obj.abstractPhysicalObject != null)
        {
            // The abstract side of the grasp, so the hold lasts while the creatures are abstract.
            new AbstractPhysicalObject.CreatureGripStick(abstractCreature, obj.abstractPhysicalObject, graspUsed, pacifying || obj.TotalMass < TotalMass);
        }
        if (obj is Creature grabbedCreature)
        {
            grabbedCreature.Grabbed(grasp);
        }
        return true;
    }

    /// <summary>Two grasps may hold the same object when both are non-exclusive, or one is non-exclusive and the other may share with non-exclusive ones.</summary>
    static bool CanShare(Creature.Grasp.Shareability a, Creature.Grasp.Shareability b)
    {
        if (a == Creature.Grasp.Shareability.CanNotShare || b == Creature.Grasp.Shareability.CanNotShare)
        {
            return false;
        }
        return a == Creature.Grasp.Shareability.NonExclusive || b == Creature.Grasp.Shareability.NonExclusive;
    }

    void CreatureLoseAllGrasps()
    {
        for (int i = 0; i < grasps.Length; i++)
        {
            ReleaseGrasp(i);
        }
    }
}
