// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class KingTusks
{
    public Vulture vulture;

    /// <summary>A king's two tusks, each on a wire of ten points (position, last position, velocity and a flag) from its head; the target trail holds ten positions.</summary>
    public KingTusks(Vulture vulture)
    {
        this.vulture = vulture;
        tusks = new Tusk[2];
        for (int i = 0; i < 2; i++) tusks[i] = new Tusk { owner = this, vulture = vulture, head = vulture.bodyChunks[4], side = i, wire = new Vector2[10, 4] };
        targetTrail = new Vector2[10];
    }
    public Tusk[] tusks = new Tusk[0];
    public float headRot;
    public Smoke.NewVultureSmoke smoke;
    public Tracker.CreatureRepresentation targetRep;
    public float eyesHomeIn;
    public int noShootDelay;
    public Vector2 preyPos;
    public Vector2 preyVelEstimate;
    public Vector2[] targetTrail = new Vector2[0];
    /// <summary>Whether the target is close by.</summary>
    public bool CloseQuarters { get; set; }

    /// <summary>Rating the aim of a tusk is AI work: neutral 0.</summary>
    public float GoodShootAngle(int side, bool checkMinDistance) => 0f;

    /// <summary>Line-of-sight test to the target: not simulated.</summary>
    public bool VisualOnAnyTargetChunk() => false;

    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (KingTusks self) => { self.UpdateTusks(); }, this);
    public virtual void TryToShoot() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (KingTusks self) => { }, this);

    /// <summary>Each tusk is in the vulture's room and updates.</summary>
    void UpdateTusks()
    {
        foreach (Tusk tusk in tusks)
        {
            tusk.room = vulture.room;
            tusk.Update();
        }
    }
}
