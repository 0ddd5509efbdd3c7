// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Lizard : AirBreatherCreature
{
    public partial class MovementAnimation
    {
        public virtual void Update(float speedFac) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MovementAnimation self, float speedFac) => { }, this, speedFac);
    }
}
