// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class KingTusks
{
    public partial class Tusk : SharedPhysics.IProjectileTracer
    {
        // Stand-in measures of a tusk and its wire.
        public static float length = 30f;
        public static float shootRange = 500f;
        public static float maxWireLength = 550f;

        public KingTusks owner;
        public Vulture vulture;
        public Room room;
        /// <summary>The chunk the wire is anchored to (the vulture's head).</summary>
        public BodyChunk head;
        /// <summary>0 or 1.</summary>
        public int side;
        public Mode mode = Mode.Attached;
        public int modeCounter;

        /// <summary>Tip [0,*] and base [1,*] of the tusk; [*,0] pos, [*,1] last pos, [*,2] vel.</summary>
        public Vector2[,] chunkPoints = new Vector2[2, 3];
        /// <summary>Wire points; [*,0] pos, [*,1] last pos, [*,2] vel.</summary>
        public Vector2[,] wire = new Vector2[0, 3];
        public Rope rope;
        public SharedPhysics.TerrainCollisionData scratchTerrainCollisionData;

        public Vector2 shootDir;
        public BodyChunk impaleChunk;
        public Vector2? stuckInWallPos;
        public float stuck;
        public float attached = 1f;
        public float elasticity;
        public float currWireLength;
        public float wireExtraSlack;
        public float wireLoose;
        public float lastWireLoose;
        public float laserPower;
        public float laserAlpha;
        public float lastLaserAlpha;
        public Vector2 zRot;
        public Vector2 lastZRot;

        /// <summary>Whether this tusk may fire now.</summary>
        public bool ReadyToShoot { get; set; }

        public bool FullyAttached => attached >= 1f;
        public bool StuckInAnything => mode == Mode.StuckInCreature || mode == Mode.StuckInWall;
        public bool StuckOrShooting => StuckInAnything || mode == Mode.ShootingOut;

        public void SwitchMode(Mode newMode)
        {
            mode = newMode;
            modeCounter = 0;
        }

        public void Shoot(Vector2 tuskHangPos)
        {
            SwitchMode(Mode.ShootingOut);
        }

        /// <summary>Aim direction of the tusk: its stored shooting direction.</summary>
        public Vector2 AimDir(float timeStacker) => shootDir;

        /// <summary>Where the wire attaches on the tusk: its base point.</summary>
        public Vector2 WireAttachPos(float timeStacker) => chunkPoints[1, 0];

        /// <summary>Point at fraction f along the wire, from the head to the tusk base.</summary>
        public Vector2 OnRopePos(float f) => Vector2.Lerp(head != null ? head.pos : chunkPoints[1, 0], chunkPoints[1, 0], f);

        /// <summary>Rope simulation: not simulated.</summary>
        public void AlignWireToRopeSim() { }

        public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Tusk self) => { }, this);
        public virtual void ShootUpdate(float speed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Tusk self, float speed) => { }, this, speed);

        public partial class Mode : ExtEnum<Mode>
        {
            public Mode(string value, bool register = false) : base(value, register) { }
            public static readonly Mode Attached = new Mode("Attached", true);
            public static readonly Mode Charging = new Mode("Charging", true);
            public static readonly Mode ShootingOut = new Mode("ShootingOut", true);
            public static readonly Mode Dangling = new Mode("Dangling", true);
            public static readonly Mode Retracting = new Mode("Retracting", true);
            public static readonly Mode StuckInCreature = new Mode("StuckInCreature", true);
            public static readonly Mode StuckInWall = new Mode("StuckInWall", true);
        }
    }
}
