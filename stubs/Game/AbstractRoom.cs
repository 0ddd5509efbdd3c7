// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class AbstractRoom
{
    public virtual void Update(int timePassed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, int timePassed) => { }, this, timePassed);
    public virtual int ExitIndex(int targetRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, int targetRoom) => 0, this, targetRoom);
    public virtual void MoveEntityToDen(AbstractWorldEntity ent) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, AbstractWorldEntity ent) => { }, this, ent);
    public virtual void Abstractize() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self) => { }, this);
}
