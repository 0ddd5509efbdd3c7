// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace VoidSea
{
    public partial class VoidSeaScene
    {
        public virtual void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VoidSeaScene self, bool eu) => { }, this, eu);
        public virtual void VoidSeaTreatment(Player player, float swimSpeed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VoidSeaScene self, Player player, float swimSpeed) => { }, this, player, swimSpeed);
    }
}
