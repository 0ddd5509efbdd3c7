// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Centipede : InsectoidCreature, IPlayerEdible
{
    public virtual void Shock(PhysicalObject shockObj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, PhysicalObject shockObj) => { }, this, shockObj);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self) => { }, this);
    public static float GenerateSize(AbstractCreature abstrCrit) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature abstrCrit) => 0f, abstrCrit);
    public virtual void UpdateGrasp(int g) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, int g) => { }, this, g);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, int st) => { self.BaseStun(st); }, this, st);

    // State the plug-in reads and writes back: plain fields.
    public CentipedeAI AI;
    /// <summary>0..1 size of this centipede.</summary>
    public float size;
    public float shockCharge;
    public int shockGiveUpCounter;
    public float doubleGrabCharge;
    /// <summary>Which end leads: true = chunk 0 (grasp 0) is the head, false = the last chunk.</summary>
    public bool bodyDirection;
    public int changeDirCounter;
    public int directionChangeBlock;
    public bool moving;
    public Vector2 moveToPos;
    public int noFollowConCounter;
    public bool outsideLevel;
    public bool flying;
    public bool wantToFly;
    public int flyModeCounter;
    public float wingsStartedUp;

    // Kind of centipede, its swim state and whether a player can eat it: they hold what was last set.
    public bool Centiwing { get; set; }
    public bool AquaCenti { get; set; }
    public bool AquacentiSwim { get; set; }
    public bool Edible { get; set; }
    public int FoodPoints { get; set; }

    /// <summary>The chunk at the leading end (see <see cref="bodyDirection"/>).</summary>
    public BodyChunk HeadChunk => bodyChunks[bodyDirection ? 0 : bodyChunks.Length - 1];

    // Movement and judgements of the real game: not rebuilt here.
    public virtual void Crawl() { }
    public virtual void Fly() { }
    public virtual bool RatherClimbThanFly(IntVector2 testTile) => false;
    public virtual float VerticalSitSurface(Vector2 testPos) => 0f;
    public virtual float HorizontalSitSurface(Vector2 testPos) => 0f;

    /// <summary>Takes hold of the chunk with the head (grasp 0) or tail (grasp 1) end: a plain creature grab with neutral dominance.</summary>
    public void Grab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability)
    {
        Grab(obj, graspUsed, chunkGrabbed, shareability, 0f, false, false);
    }

    /// <summary>Eaten in one bite.</summary>
    public void BitByPlayer(Creature.Grasp grasp, bool eu) => EatenInOneBite(grasp);

    public Centipede(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        size = GenerateSize(abstractCreature);
        grasps = new Creature.Grasp[2];
        bodyChunks = new BodyChunk[7];
        for (int i = 0; i < bodyChunks.Length; i++)
        {
            bodyChunks[i] = new BodyChunk(this, i, default(Vector2), 6f, 0.1f);
        }
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[bodyChunks.Length - 1];
        for (int i = 0; i < bodyChunkConnections.Length; i++)
        {
            bodyChunkConnections[i] = new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[i], chunk2 = bodyChunks[i + 1], distance = 12f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal };
        }
        if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new AbstractCreatureAI(world, abstractCreature);
        AI = new CentipedeAI(abstractCreature, world);
    }

    /// <summary>A conscious centipede acts; each end updates what it holds.</summary>
    public override void Update(bool eu)
    {
        base.Update(eu);
        if (!Consious) return;
        Act();
        for (int g = 0; g < grasps.Length; g++)
        {
            if (grasps[g] != null) UpdateGrasp(g);
        }
    }

    void BaseStun(int st) => base.Stun(st);
}
