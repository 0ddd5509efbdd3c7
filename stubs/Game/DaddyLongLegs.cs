// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class DaddyLongLegs : Creature
{
    public virtual void Eat(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyLongLegs self, bool eu) => { }, this, eu);
    public virtual void Act(int legsGrabbing) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyLongLegs self, int legsGrabbing) => { }, this, legsGrabbing);
}
