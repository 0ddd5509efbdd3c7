// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PathFinder
{
    public virtual PathFinder.PathingCell PathingCellAtWorldCoordinate(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate coord) => default, this, coord);
    public virtual AItile AITileAtWorldCoordinate(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate coord) => default, this, coord);
    public virtual MovementConnection AwayFromForbiddenEntrance(WorldCoordinate origin) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate origin) => default, this, origin);
    public virtual int ForbiddenEntranceDist(WorldCoordinate origin) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PathFinder self, WorldCoordinate origin) => 0, this, origin);
}
