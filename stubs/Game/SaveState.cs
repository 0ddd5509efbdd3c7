// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SaveState
{
    public virtual void LoadGame(string str, RainWorldGame game) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, string str, RainWorldGame game) => { }, this, str, game);
    public virtual void AddCreatureToRespawn(AbstractCreature critter) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, AbstractCreature critter) => { }, this, critter);
    public static string AbstractCreatureToStringStoryWorld(AbstractCreature critter, WorldCoordinate pos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature critter, WorldCoordinate pos) => default, critter, pos);
    public virtual void RainCycleTick(RainWorldGame game, bool depleteSwarmRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, RainWorldGame game, bool depleteSwarmRoom) => { }, this, game, depleteSwarmRoom);
    public virtual void BringUpToDate(RainWorldGame game) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, RainWorldGame game) => { }, this, game);
}
