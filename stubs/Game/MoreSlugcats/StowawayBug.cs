// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace MoreSlugcats
{
    public partial class StowawayBug : Creature
    {
        public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self) => { }, this);
        public virtual bool CanBeGrabbed(Creature grabber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self, Creature grabber) => false, this, grabber);
        public virtual void Eat(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self, bool eu) => { }, this, eu);

        // IL-hooked by the plug-in (the IL is only read): plain body, the creature update, then the bug acts while conscious.
        public override void Update(bool eu)
        {
            base.Update(eu);
            if (Consious) Act();
        }

        // State the plug-in reads and writes back: plain fields.
        public StowawayBugAI AI;
        public Vector2 placedDirection;
        public Vector2 goalDirection;
        public Vector2 currentDirection;
        public Vector2 lastDirection;
        public float sleepScale;
        public float tentaclesWithdrawn;
        public bool mawOpen;
        public bool anyTentaclePulled;
        public Tentacle[] heads = new Tentacle[0];
        public bool[] headFired = new bool[0];
        public float[] headCooldown = new float[0];
        public float headLength;
        public int spitCooldown;
        public int huntDelay;
        /// <summary>Per tentacle: points [i, 0] position, [i, 1] last position, [i, 2] velocity.</summary>
        public Vector2[][,] tentacles = new Vector2[0][,];
        public List<StowawayBug.EatObject> eatObjects = new List<StowawayBug.EatObject>();

        /// <summary>Where tentacle <paramref name="tentacle"/> is rooted on the body; the body shape is not rebuilt, so this is the first chunk's position.</summary>
        public Vector2 AttachPos(int tentacle, float timeStacker) => firstChunk.pos;

        // Pulling a held creature towards the maw is the real game's physics: not rebuilt here.
        public void Carry(bool eu, int grasp) { }

        /// <summary>Two chunks: the root on the ceiling (0) and the maw (1), and its AI. Sizes are placeholders.</summary>
        public StowawayBug(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
        {
            bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 10f, 0.5f), new BodyChunk(this, 1, default(Vector2), 10f, 0.5f) };
            AI = new StowawayBugAI { creature = abstractCreature };
        }
    }
}
