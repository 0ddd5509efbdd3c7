// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>The mods the game runs with. The DLC flags follow from which mod ids are active.</summary>
public partial class ModManager
{
    /// <summary>Active mods, in load order.</summary>
    public static List<Mod> ActiveMods = new List<Mod>();

    static bool Active(string id) => ActiveMods.Exists(m => m.id == id);

    /// <summary>More Slugcats ("moreslugcats").</summary>
    public static bool MSC => Active("moreslugcats");
    /// <summary>The Remix mod ("rwremix").</summary>
    public static bool MMF => Active("rwremix");
    /// <summary>Jolly Co-op ("jollycoop").</summary>
    public static bool JollyCoop => Active("jollycoop");
    /// <summary>Expedition ("expedition").</summary>
    public static bool Expedition => Active("expedition");
    /// <summary>Co-op play is possible when Jolly Co-op is active.</summary>
    public static bool CoopAvailable => JollyCoop;

    /// <summary>Reports problems found at mod start through onIssue; returns whether there were any.</summary>
    public static bool CheckInitIssues(Action<string> onIssue) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Action<string> onIssue) => false, onIssue);
}
