// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ShortcutHandler
{
    public virtual void SuckInCreature(Creature creature, Room room, ShortcutData shortCut) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutHandler self, Creature creature, Room room, ShortcutData shortCut) => { }, this, creature, room, shortCut);
    public virtual void CreatureTakeFlight(Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutHandler self, Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest) => { }, this, creature, type, start, dest);
}
