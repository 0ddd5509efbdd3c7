// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class DaddyTentacle : Tentacle
{
    public DaddyLongLegs daddy;
    public Task task = Task.Locomotion;
    public bool neededForLocomotion;
    public BodyChunk grabChunk;
    public Tracker.CreatureRepresentation huntCreature;
    /// <summary>The sound this tentacle is going to examine.</summary>
    public UpdatableAndDeletable checkSound;
    /// <summary>0..1, how firmly touched things stick.</summary>
    public float sticky;
    public float chunksGripping;
    /// <summary>Per chunk: index of the stuck sound playing, or -1.</summary>
    public int[] chunksStickSounds = new int[0];

    public void SwitchTask(Task newTask)
    {
        task = newTask;
    }

    /// <summary>Whether the creature is already held by enough tentacles: counts the tentacles of this daddy grabbing it.</summary>
    public bool IsCreatureCaughtEnough(AbstractCreature creature)
    {
        if (daddy == null || creature == null) return false;
        int holding = 0;
        for (int i = 0; i < daddy.tentacles.Length; i++)
        {
            BodyChunk c = daddy.tentacles[i].grabChunk;
            if (c != null && c.owner is Creature cr && cr.abstractCreature == creature) holding++;
        }
        return holding > 0;
    }

    /// <summary>Contact physics between a tentacle chunk and a body chunk: not simulated.</summary>
    public void CollideWithCreature(int tChunk, BodyChunk creatureChunk) { }

    /// <summary>How willing this leg is to let go is AI work: neutral 0.</summary>
    public float ReleaseScore() => 0f;

    /// <summary>Finding a new climbing hold is path finding: not simulated.</summary>
    public void UpdateClimbGrabPos(ref List<IntVector2> path) { }

    public virtual void LookForCreaturesToHunt() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
    public virtual void LookForSoundsToExamine() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { self.BaseUpdate(); self.LookForCreaturesToHunt(); self.LookForSoundsToExamine(); self.Touch(); }, this);
    void BaseUpdate() => base.Update();
    public virtual void Touch() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
}
