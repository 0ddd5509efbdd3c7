// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class DaddyLongLegs : Creature
{
    public DaddyLongLegs(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        MakeDaddyBody();
        if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new AbstractCreatureAI(world, abstractCreature);
        AI = new DaddyAI(abstractCreature, world);
    }

    /// <summary>Four body chunks and six legs of fourteen chunks each. Sizes are placeholders.</summary>
    void MakeDaddyBody()
    {
        bodyChunks = new BodyChunk[4];
        for (int i = 0; i < bodyChunks.Length; i++) bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 15f, 1f);
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[0];
        tentacles = new DaddyTentacle[6];
        for (int i = 0; i < tentacles.Length; i++)
        {
            tentacles[i] = new DaddyTentacle { owner = this, daddy = this, connectedChunk = bodyChunks[i % bodyChunks.Length], idealLength = 300f, neededForLocomotion = true };
            tentacles[i].MakeChunks(14, 3f);
            tentacles[i].chunksStickSounds = new int[14];
        }
    }

    /// <summary>The legs are placed in the room with the body.</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        foreach (DaddyTentacle t in tentacles) t.PlaceAtBase(placeRoom);
    }

    /// <summary>Each update the daddy goes on eating what it holds; a conscious daddy acts with the legs that hold on at their grab points; the legs are in its room and update.</summary>
    public override void Update(bool eu)
    {
        base.Update(eu);
        Eat(eu);
        if (!Consious) return;
        int legsGrabbing = 0;
        foreach (DaddyTentacle t in tentacles) if (t.atGrabDest) legsGrabbing++;
        Act(legsGrabbing);
        foreach (DaddyTentacle t in tentacles)
        {
            t.room = room;
            t.Update();
        }
    }

    public DaddyAI AI;
    public DaddyTentacle[] tentacles = new DaddyTentacle[0];
    /// <summary>Things being pulled into the body and eaten.</summary>
    public List<EatObject> eatObjects = new List<EatObject>();
    public int digestingCounter;
    public int eyesClosed;
    public Vector2 moveDirection;
    public bool moving;
    public bool squeeze;
    public float squeezeFac;
    public float unconditionalSupport;
    public int stuckCounter;
    public IntVector2? stuckPos;
    public int notFollowingPathToCurrentGoalCounter;
    public List<IntVector2> pastPositions = new List<IntVector2>();
    /// <summary>Whether this is the large kind (daddy rather than brother).</summary>
    public bool SizeClass;
    public bool HDmode;

    public bool isHD => Template != null && Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.HunterDaddy;

    /// <summary>Average position of the body chunks.</summary>
    public Vector2 MiddleOfBody
    {
        get
        {
            Vector2 sum = new Vector2(0f, 0f);
            if (bodyChunks == null || bodyChunks.Length == 0) return sum;
            for (int i = 0; i < bodyChunks.Length; i++)
            {
                sum += bodyChunks[i].pos;
            }
            return sum / bodyChunks.Length;
        }
    }

    public virtual void Eat(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyLongLegs self, bool eu) => { }, this, eu);
    public virtual void Act(int legsGrabbing) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyLongLegs self, int legsGrabbing) => { }, this, legsGrabbing);

    public partial class EatObject
    {
        public BodyChunk chunk;
        /// <summary>0 when caught, above 1 when fully eaten.</summary>
        public float progression;
    }
}
