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
}
