// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// Creatures travelling inside shortcuts (pipes): one vessel each. Moving the vessels along the
/// pipes is game movement that is not rebuilt, so a vessel stays where it entered.
/// </summary>
public partial class ShortcutHandler
{
    public RainWorldGame game;
    public List<ShortCutVessel> transportVessels = new List<ShortCutVessel>();
    /// <summary>Vessels waiting to enter a room that is not realized yet.</summary>
    public List<ShortCutVessel> betweenRoomsWaitingLobby = new List<ShortCutVessel>();

    public ShortcutHandler(RainWorldGame game)
    {
        this.game = game;
    }

    /// <summary>Takes a creature into a shortcut: it now travels in a vessel at the shortcut's entrance.</summary>
    public virtual void SuckInCreature(Creature creature, Room room, ShortcutData shortCut) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutHandler self, Creature creature, Room room, ShortcutData shortCut) =>
    {
        self.transportVessels.Add(new ShortCutVessel(shortCut.StartTile, creature, room.abstractRoom, 0));
    }, this, creature, room, shortCut);

    /// <summary>A creature leaves through a border exit (sky, side, sea); the flight itself is not rebuilt.</summary>
    public virtual void CreatureTakeFlight(Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutHandler self, Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest) => { }, this, creature, type, start, dest);

    /// <summary>A flying creature reaches its room (its arrival is not rebuilt).</summary>
    public void FlyingCreatureArrivedInRealizedRoom(Vessel vessel) { }

    /// <summary>One tick of shortcut traffic: vessels whose creature was destroyed are dropped.</summary>
    public void Update()
    {
        transportVessels.RemoveAll(v => v.creature == null || v.creature.slatedForDeletetion);
        betweenRoomsWaitingLobby.RemoveAll(v => v.creature == null || v.creature.slatedForDeletetion);
    }
}
