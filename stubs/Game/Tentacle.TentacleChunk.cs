// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Tentacle
{
    public partial class TentacleChunk
    {
        public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (TentacleChunk self) => { }, this);

        public Tentacle tentacle;
        public int index;
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 vel;
        public float rad;
        /// <summary>Position along the tentacle, 0 at the base and 1 at the tip.</summary>
        public float tPos;
        public IntVector2 contactPoint;
        public IntVector2 lastContactPoint;
        public bool collideWithTerrain;
        public float phase;
        public int phaseAttempts;

        public TentacleChunk(Tentacle tentacle, int index, float tPos, float rad)
        {
            this.tentacle = tentacle;
            this.index = index;
            this.tPos = tPos;
            this.rad = rad;
        }

        /// <summary>The owning tentacle's properties.</summary>
        public Tentacle.TentacleProps tp => tentacle.tProps;
    }
}
