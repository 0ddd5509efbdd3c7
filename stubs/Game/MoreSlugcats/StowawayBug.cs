// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace MoreSlugcats
{
    public partial class StowawayBug : Creature
    {
        public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self) => { }, this);
        public virtual bool CanBeGrabbed(Creature grabber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self, Creature grabber) => false, this, grabber);
        public virtual void Eat(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StowawayBug self, bool eu) => { }, this, eu);
    }
}
