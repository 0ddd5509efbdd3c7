// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RoomCamera
{
    public virtual void ChangeCameraToPlayer(AbstractCreature cameraTarget) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self, AbstractCreature cameraTarget) => { }, this, cameraTarget);
    public virtual void ApplyPositionChange() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self) => { }, this);
    public virtual void ChangeRoom(Room newRoom, int cameraPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self, Room newRoom, int cameraPosition) => { }, this, newRoom, cameraPosition);
}
