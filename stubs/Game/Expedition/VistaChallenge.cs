// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace Expedition
{
    public partial class VistaChallenge : Challenge
    {
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VistaChallenge self) => base.Update(), this);
    }
}
