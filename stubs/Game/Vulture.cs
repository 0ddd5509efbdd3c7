// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Vulture : Creature
{
    // Snap timeline of the stand-in: Snap/SnapTowards start the counter at SnapStartFrames and the
    // callers count it down to 0; above SnapChargeEndFrames the vulture is charging, below it snaps.
    public const int SnapStartFrames = 40;
    public const int SnapChargeEndFrames = 20;

    public Vulture(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        MakeVultureBody();
        if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new VultureAbstractAI(world, abstractCreature);
        AI = new VultureAI(abstractCreature, world);
    }

    /// <summary>Body chunk 0 (main), 1, 2 and 3 (wing roots) and 4 (head); a neck from chunk 0 to the head, four wings, four thrusters, and tusks on a king. Sizes are placeholders.</summary>
    void MakeVultureBody()
    {
        bodyChunks = new BodyChunk[5];
        for (int i = 0; i < bodyChunks.Length; i++) bodyChunks[i] = new BodyChunk(this, i, default(Vector2), i == 4 ? 6f : 12f, i == 4 ? 0.2f : 1f);
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[0];
        neck = new Tentacle { owner = this, connectedChunk = bodyChunks[0], idealLength = 90f };
        neck.MakeChunks(4, 5f);
        tentacles = new VultureTentacle[4];
        for (int i = 0; i < tentacles.Length; i++)
        {
            tentacles[i] = new VultureTentacle { owner = this, vulture = this, tentacleNumber = i, tentacleDir = i % 2 == 0 ? -1f : 1f, connectedChunk = bodyChunks[i < 2 ? 2 : 3], idealLength = 100f };
            tentacles[i].MakeChunks(3, 4f);
        }
        thrusters = new Thruster[4];
        for (int i = 0; i < thrusters.Length; i++) thrusters[i] = new Thruster();
        if (IsKing) kingTusks = new KingTusks(this);
    }

    /// <summary>The neck and wings are placed in the room with the body, and the vulture gets its graphics module (the drawing itself is not rebuilt).</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        neck.PlaceAtBase(placeRoom);
        foreach (VultureTentacle t in tentacles) t.PlaceAtBase(placeRoom);
        if (graphicsModule == null) graphicsModule = new VultureGraphics(this);
    }

    /// <summary>Ticks left of the Miros laser.</summary>
    int laserCounter;

    public VultureAI AI;
    public Tentacle neck;
    public VultureTentacle[] tentacles = new VultureTentacle[0];
    public Thruster[] thrusters = new Thruster[0];
    public KingTusks kingTusks;

    public bool AirBorne;
    public bool hoverStill;
    public bool lastHoverStill;
    public IntVector2 hoverPos;
    public bool hangingInTentacle;
    public int releaseGrippingTentacle;
    public int dontSwitchModesCounter;
    public int timeSinceLastTakeoff;
    public int landingBrake;
    public MovementConnection lastConnection;
    public Vector2 moveDirection;
    public float wingFlap;
    public float wingFlapAmplitude;
    public float jetFuel;
    public float tuskCharge;

    public float jawOpen;
    public float lastJawOpen;
    public float jawVel;
    public int jawSlamPause;
    public int jawKeepOpenPause;
    public float keepJawOpenPos;
    public bool controlledJawSnap;

    public int snapFrames;
    public BodyChunk snapAt;
    public Vector2 snapAtPos;

    public bool IsKing => Template != null && Template.type == CreatureTemplate.Type.KingVulture;
    public bool IsMiros => Template != null && Template.type == DLCSharedEnums.CreatureTemplateType.MirosVulture;

    public bool ChargingSnap
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => self.snapFrames > SnapChargeEndFrames, this);
    }

    public bool Snapping
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => self.snapFrames > 0 && self.snapFrames <= SnapChargeEndFrames, this);
    }

    /// <summary>The head is body chunk 4 (the chunk the neck ends in).</summary>
    public BodyChunk Head() => bodyChunks[4];

    public void Snap(BodyChunk snapAt)
    {
        this.snapAt = snapAt;
        if (snapAt != null) snapAtPos = snapAt.pos;
        snapFrames = SnapStartFrames;
    }

    public void SnapTowards(Vector2 pos)
    {
        snapAt = null;
        snapAtPos = pos;
        snapFrames = SnapStartFrames;
    }

    public void TakeOff()
    {
        for (int i = 0; i < tentacles.Length; i++)
        {
            tentacles[i].SwitchMode(VultureTentacle.Mode.Fly);
        }
        timeSinceLastTakeoff = 0;
    }

    public void AirBrake(int frames)
    {
        landingBrake = frames;
    }

    public bool CheckTentacleModeAnd(VultureTentacle.Mode mode)
    {
        for (int i = 0; i < tentacles.Length; i++)
        {
            if (tentacles[i].mode != mode) return false;
        }
        return true;
    }

    public bool CheckTentacleModeOr(VultureTentacle.Mode mode)
    {
        for (int i = 0; i < tentacles.Length; i++)
        {
            if (tentacles[i].mode == mode) return true;
        }
        return false;
    }

    /// <summary>Which tentacle lets go; choosing it is AI work, so the stand-in names the first.</summary>
    public int TentacleMaxReleaseInd() => 0;

    /// <summary>The Miros laser burns while its counter runs.</summary>
    public bool isLaserActive() => laserCounter > 0;

    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => base.Violence(source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus), this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public override void Collide(PhysicalObject otherObject, int myChunk, int otherChunk) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, PhysicalObject otherObject, int myChunk, int otherChunk) => base.Collide(otherObject, myChunk, otherChunk), this, otherObject, myChunk, otherChunk);
    public virtual void AccessSkyGate(WorldCoordinate start, WorldCoordinate dest) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, WorldCoordinate start, WorldCoordinate dest) => { }, this, start, dest);
    public virtual void Act(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, bool eu) => { }, this, eu);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, bool eu) => { self.BaseUpdate(eu); self.ActAndCarry(eu); }, this, eu);
    public virtual void UpdateNeck() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public virtual void Carry() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, int st) => base.Stun(st), this, st);
    public virtual void DropMask(Vector2 violenceDir) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, Vector2 violenceDir) => { }, this, violenceDir);
    public virtual void JawSlamShut() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public virtual void FireLaser() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { self.laserCounter = 200; }, this);

    void BaseUpdate(bool eu) => base.Update(eu);

    /// <summary>A conscious vulture acts, moves its neck and tusks and carries what it holds; the laser counts down.</summary>
    void ActAndCarry(bool eu)
    {
        if (laserCounter > 0) laserCounter--;
        if (!Consious) return;
        Act(eu);
        UpdateNeck();
        kingTusks?.Update();
        if (grasps.Length > 0 && grasps[0] != null) Carry();
    }

    public partial class Thruster
    {
        /// <summary>Thrust is physics: firing is not simulated.</summary>
        public void Activate(int frames) { }

        /// <summary>How useful firing would be is AI work: neutral 0.</summary>
        public float Utility() => 0f;
    }
}
