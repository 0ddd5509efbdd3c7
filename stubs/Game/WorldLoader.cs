// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>Loads a region: its creature spawners and how many creatures each places this cycle.</summary>
public partial class WorldLoader
{
    public RainWorldGame game;
    public World world;
    public List<World.CreatureSpawner> spawners = new List<World.CreatureSpawner>();
    /// <summary>Creature counts: 4 general entries, then one per creature type index.</summary>
    public int[] creatureStats = new int[4 + 256];

    public WorldLoader(RainWorldGame game, World world)
    {
        this.game = game;
        this.world = world;
    }

    /// <summary>
    /// The room file of a room: "world/&lt;region&gt;-rooms/&lt;room&gt;&lt;append&gt;" (gate rooms in
    /// "world/gates"), lower case, found through the active mods.
    /// </summary>
    public static string FindRoomFile(string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning = false) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning) =>
    {
        string lower = roomName.ToLowerInvariant();
        string folder = lower.StartsWith("gate") ? "gates" : (lower.Contains("_") ? lower.Substring(0, lower.IndexOf('_')) : lower) + "-rooms";
        return AssetManager.ResolveFilePath(Path.Combine(Path.Combine("world", folder), lower + additionalAppend));
    }, roomName, includeRootDirectory, additionalAppend, showWarning);

    /// <summary>A spawner places its creature unless it waits to respawn (listed in the save's respawn list).</summary>
    public virtual bool ShouldThisCritterRespawn(int spawnerNumber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldLoader self, int spawnerNumber) =>
    {
        StoryGameSession story = self.game != null ? self.game.session as StoryGameSession : null;
        return story == null || !story.saveState.respawnCreatures.Contains(spawnerNumber);
    }, this, spawnerNumber);

    /// <summary>How many of a spawner's creatures are placed: all of them, or none while it waits to respawn.</summary>
    public virtual int HowManyOfThisCritterShouldRespawn(int spawnerNumber, int max) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldLoader self, int spawnerNumber, int max) => self.ShouldThisCritterRespawn(spawnerNumber) ? max : 0, this, spawnerNumber, max);
}
