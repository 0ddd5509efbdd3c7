// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class LizardJumpModule
{
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardJumpModule self) => { }, this);
    public virtual void InitiateJump(LizardJumpModule.JumpFinder jump, bool chainJump) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardJumpModule self, LizardJumpModule.JumpFinder jump, bool chainJump) => { }, this, jump, chainJump);
    public virtual void Jump() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardJumpModule self) => { }, this);
    public virtual void JumpingUpdate() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardJumpModule self) => { }, this);

    public Lizard lizard;
    public Room room => lizard == null ? null : lizard.room;
    public List<LizardJumpModule.JumpFinder> jumpFinders = new List<LizardJumpModule.JumpFinder>();
    public LizardJumpModule.JumpFinder controlledJumpFinder;
    public int jumpCounter;
    public int addDelay;
    public int spin;
    public ChunkSoundEmitter chargeSound;
    public ChunkSoundEmitter gasLeakSound;
    public Spear gasLeakSpear;
    public float gasLeakPower;
    public float gasLeakTime;
    public Smoke.CyanLizardSmoke smoke;

    // Judgements of the real module: they hold what was last set.
    public bool InStandardRunMode { get; set; }
    public bool NoRunBehavior { get; set; }

    public LizardJumpModule(Lizard lizard)
    {
        this.lizard = lizard;
    }

    // Run-up path search of the real game: not rebuilt here.
    public virtual void RunningUpdate() { }
}
