// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Centipede : InsectoidCreature
{
    public virtual void Shock(PhysicalObject shockObj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, PhysicalObject shockObj) => { }, this, shockObj);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self) => { }, this);
    public static float GenerateSize(AbstractCreature abstrCrit) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature abstrCrit) => 0, abstrCrit);
    public virtual void UpdateGrasp(int g) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, int g) => { }, this, g);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Centipede self, int st) => { }, this, st);
}
