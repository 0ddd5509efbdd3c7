// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class WorldLoader
{
    public static string FindRoomFile(string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning) => default, roomName, includeRootDirectory, additionalAppend, showWarning);
    public virtual bool ShouldThisCritterRespawn(int spawnerNumber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldLoader self, int spawnerNumber) => false, this, spawnerNumber);
    public virtual int HowManyOfThisCritterShouldRespawn(int spawnerNumber, int max) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldLoader self, int spawnerNumber, int max) => 0, this, spawnerNumber, max);
}
