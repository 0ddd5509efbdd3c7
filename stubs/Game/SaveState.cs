// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// A story save. Its text form is a list of entries "KEY&lt;svB&gt;value" joined by "&lt;svA&gt;";
/// entries this stand-in does not know are kept, as they are, in <see cref="unrecognizedSaveStrings"/>.
/// A creature is saved as "type&lt;cA&gt;ID.spawner.number&lt;cA&gt;room.node&lt;cA&gt;state", the
/// state being "key&lt;cC&gt;value" pairs each followed by "&lt;cB&gt;". Any other object is read
/// from "ID.spawner.number&lt;oA&gt;type&lt;oA&gt;room.x.y.node".
/// </summary>
public partial class SaveState
{
    public SlugcatStats.Name saveStateNumber;
    public PlayerProgression progression;
    public int cycleNumber;
    public bool malnourished;
    /// <summary>Name of the shelter the slugcat wakes up in.</summary>
    public string denPosition = "";
    public DeathPersistentSaveData deathPersistentSaveData = new DeathPersistentSaveData();
    public MiscWorldSaveData miscWorldSaveData = new MiscWorldSaveData();
    /// <summary>Spawner numbers whose creatures come back next cycle.</summary>
    public List<int> respawnCreatures = new List<int>();
    public List<string> unrecognizedSaveStrings = new List<string>();

    public SaveState(SlugcatStats.Name saveStateNumber, PlayerProgression progression)
    {
        this.saveStateNumber = saveStateNumber;
        this.progression = progression;
    }

    /// <summary>Keeps an entry for a key this save does not know.</summary>
    public void AddUnrecognized(string key, string value)
    {
        unrecognizedSaveStrings.Add(key + "<svB>" + value);
    }

    /// <summary>The save as text (the format <see cref="LoadGame"/> reads).</summary>
    public string SaveToString()
    {
        string s = "CYCLENUM<svB>" + cycleNumber + "<svA>DENPOS<svB>" + denPosition + "<svA>MALNOURISHED<svB>" + malnourished + "<svA>DEATHPERSISTENTSAVEDATA<svB>" + deathPersistentSaveData.SaveToString() + "<svA>";
        foreach (string u in unrecognizedSaveStrings) s += u + "<svA>";
        return s;
    }

    /// <summary>Reads a save from text: known keys into fields, every other entry into the unrecognized list.</summary>
    public virtual void LoadGame(string str, RainWorldGame game) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, string str, RainWorldGame game) =>
    {
        self.unrecognizedSaveStrings.Clear();
        if (string.IsNullOrEmpty(str)) return;
        foreach (string entry in Regex.Split(str, "<svA>"))
        {
            if (entry == "") continue;
            string[] kv = Regex.Split(entry, "<svB>");
            switch (kv[0])
            {
                case "CYCLENUM": if (kv.Length > 1) int.TryParse(kv[1], out self.cycleNumber); break;
                case "DENPOS": self.denPosition = kv.Length > 1 ? kv[1] : ""; break;
                case "MALNOURISHED": if (kv.Length > 1) bool.TryParse(kv[1], out self.malnourished); break;
                case "DEATHPERSISTENTSAVEDATA": if (kv.Length > 1) self.deathPersistentSaveData.FromString(kv[1]); break;
                default: self.unrecognizedSaveStrings.Add(entry); break;
            }
        }
    }, this, str, game);

    /// <summary>Brings the save up to date with the game: the den is the room the first player is in, and the region's state is stored from the world.</summary>
    public virtual void BringUpToDate(RainWorldGame game) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, RainWorldGame game) =>
    {
        if (game != null && game.Players.Count > 0 && game.world != null)
        {
            AbstractRoom room = game.world.GetAbstractRoom(game.Players[0].pos.room);
            if (room != null) self.denPosition = room.name;
            if (game.world.regionState != null) game.world.regionState.AdaptRegionStateToWorld(room != null ? room.index : -1, -1);
        }
    }, this, game);

    /// <summary>Passing a cycle: what happens to the world's creatures is not rebuilt.</summary>
    public virtual void RainCycleTick(RainWorldGame game, bool depleteSwarmRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, RainWorldGame game, bool depleteSwarmRoom) => { }, this, game, depleteSwarmRoom);

    /// <summary>Notes the creature's spawner so that it respawns.</summary>
    public virtual void AddCreatureToRespawn(AbstractCreature critter) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SaveState self, AbstractCreature critter) =>
    {
        if (critter != null && critter.ID.spawner >= 0 && !self.respawnCreatures.Contains(critter.ID.spawner))
            self.respawnCreatures.Add(critter.ID.spawner);
    }, this, critter);

    /// <summary>A creature as save text, placed at the given position.</summary>
    public static string AbstractCreatureToStringStoryWorld(AbstractCreature critter, WorldCoordinate pos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature critter, WorldCoordinate pos) =>
    {
        AbstractRoom room = critter.world != null ? critter.world.GetAbstractRoom(pos.room) : null;
        string roomName = room != null ? room.name : pos.room.ToString();
        return critter.creatureTemplate.type.value + "<cA>" + critter.ID.ToString() + "<cA>" + roomName + "." + pos.abstractNode + "<cA>";
    }, critter, pos);

    public static AbstractCreature AbstractCreatureFromString(World world, string creatureString) => AbstractCreatureFromString(world, creatureString, false, default(WorldCoordinate));

    /// <summary>
    /// Makes a creature from save text (see the class summary), or null when the text does not
    /// name a known creature type. With onlyInCurrentRegion, a creature whose room is not in this
    /// world is not made. The state part goes to the creature state's LoadFromString, split at
    /// "&lt;cB&gt;".
    /// </summary>
    public static AbstractCreature AbstractCreatureFromString(World world, string creatureString, bool onlyInCurrentRegion, WorldCoordinate overrideCoord)
    {
        if (string.IsNullOrEmpty(creatureString)) return null;
        string[] parts = Regex.Split(creatureString, "<cA>");
        if (parts.Length < 3) return null;
        CreatureTemplate.Type type = new CreatureTemplate.Type(parts[0]);
        if (type.Index == -1) return null;

        string[] id = parts[1].Split('.');
        int spawner = -1, number = 0;
        if (id.Length >= 3)
        {
            int.TryParse(id[1], out spawner);
            int.TryParse(id[2], out number);
        }

        string[] posParts = parts[2].Split('.');
        int? roomIndex = null;
        if (world != null && world.GetAbstractRoom(posParts[0]) != null) roomIndex = world.GetAbstractRoom(posParts[0]).index;
        else if (int.TryParse(posParts[0], out int parsed)) roomIndex = parsed;
        if (roomIndex == null || (onlyInCurrentRegion && (world == null || world.GetAbstractRoom(roomIndex.Value) == null))) return null;
        int node = -1;
        if (posParts.Length > 1) int.TryParse(posParts[1], out node);

        AbstractCreature creature = new AbstractCreature(world, StaticWorld.GetCreatureTemplate(type), null, new WorldCoordinate(roomIndex.Value, -1, -1, node), new EntityID(spawner, number));
        if (parts.Length > 3 && creature.state != null)
            creature.state.LoadFromString(Regex.Split(string.Join("<cA>", parts, 3, parts.Length - 3), "<cB>"));
        return creature;
    }

    /// <summary>
    /// Makes an object from its save text ("ID.spawner.number&lt;oA&gt;type&lt;oA&gt;room.x.y.node", the
    /// room by index or by name), or null when the text does not name a known object type.
    /// </summary>
    public static AbstractPhysicalObject AbstractPhysicalObjectFromString(World world, string objString)
    {
        if (string.IsNullOrEmpty(objString)) return null;
        string[] parts = Regex.Split(objString, "<oA>");
        if (parts.Length < 3) return null;
        AbstractPhysicalObject.AbstractObjectType type = new AbstractPhysicalObject.AbstractObjectType(parts[1]);
        if (type.Index == -1) return null;

        string[] id = parts[0].Split('.');
        int spawner = -1, number = 0;
        if (id.Length >= 3)
        {
            int.TryParse(id[1], out spawner);
            int.TryParse(id[2], out number);
        }

        WorldCoordinate pos;
        try { pos = WorldCoordinate.FromString(parts[2]); }
        catch (Exception) { return null; }
        if (pos.unknownName != null)
        {
            AbstractRoom room = world != null ? world.GetAbstractRoom(pos.unknownName) : null;
            if (room == null) return null;
            pos.room = room.index;
        }
        return new AbstractPhysicalObject(world, type, null, pos, new EntityID(spawner, number));
    }
}
