// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Scavenger : Creature
{
    /// <summary>Crouching before a jump: lasts animationLength ticks unless cancelled.</summary>
    public partial class PrepareToJumpAnimation : ScavengerAnimation
    {
        public int animationLength;
        public int cycleTime;
        public bool cancelAnimation;

        public PrepareToJumpAnimation(Scavenger scavenger, int animationLength) : base(scavenger, DLCSharedEnums.ScavengerAnimationID.PrepareToJump)
        {
            this.animationLength = animationLength;
        }

        public override bool Continue => !cancelAnimation && age <= animationLength;

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PrepareToJumpAnimation self) => base.Update(), this);
    }
}
