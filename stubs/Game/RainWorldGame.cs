// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RainWorldGame
{
    public virtual void GameOver(Creature.Grasp dependentOnGrasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, Creature.Grasp dependentOnGrasp) => { }, this, dependentOnGrasp);
    public RainWorldGame(ProcessManager manager)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, ProcessManager manager) => { }, this, manager);
    }
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self) => { }, this);
    public virtual void Win(bool malnourished, bool fromWarpPoint) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, bool malnourished, bool fromWarpPoint) => { }, this, malnourished, fromWarpPoint);
}
