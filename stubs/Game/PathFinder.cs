// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PathFinder : AIModule
{
    public virtual PathFinder.PathingCell PathingCellAtWorldCoordinate(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate coord) => default(PathFinder.PathingCell), this, coord);
    public virtual AItile AITileAtWorldCoordinate(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate coord) => default(AItile), this, coord);
    public virtual MovementConnection AwayFromForbiddenEntrance(WorldCoordinate origin) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate origin) => default(MovementConnection), this, origin);
    public virtual int ForbiddenEntranceDist(WorldCoordinate origin) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate origin) => 0, this, origin);

    public World world;
    /// <summary>Where the creature wants to go.</summary>
    public WorldCoordinate destination;
    /// <summary>Where the creature enters the next room when not through a shortcut, or null.</summary>
    public WorldCoordinate? nonShortcutRoomEntrancePos;
    public int forbiddenEntranceCounter;
    public bool walkPastPointOfNoReturn;

    public WorldCoordinate GetDestination => destination;

    /// <summary>The destination the creature actually heads for (plain: the destination).</summary>
    public WorldCoordinate GetEffectualDestination => destination;

    /// <summary>Whether the destination is in the creature's current room.</summary>
    public bool DestInRoom => AI != null && AI.creature != null && destination.room == AI.creature.pos.room;

    /// <summary>The best place to travel to through the region: path finding is not done here.</summary>
    public virtual WorldCoordinate BestRegionTransportationGoal() => default(WorldCoordinate);
}
