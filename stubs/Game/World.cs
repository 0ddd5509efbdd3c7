// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// A loaded region: its abstract rooms (room index = firstRoomIndex + position in the array),
/// shelters, border access nodes, rain cycle and region state.
/// </summary>
public partial class World
{
    public RainWorldGame game;
    public string name;
    public Region region;
    public AbstractRoom[] abstractRooms = new AbstractRoom[0];
    public int firstRoomIndex;
    /// <summary>Room indices of the shelters.</summary>
    public int[] shelters = new int[0];
    public WorldCoordinate[] skyAccessNodes = new WorldCoordinate[0];
    public WorldCoordinate[] sideAccessNodes = new WorldCoordinate[0];
    public WorldCoordinate[] seaAccessNodes = new WorldCoordinate[0];
    public AbstractRoom offScreenDen;
    public RainCycle rainCycle;
    public RegionState regionState;
    public GhostWorldPresence worldGhost;
    public object migrationInfluence;

    public World(RainWorldGame game, Region region, string name)
    {
        this.game = game;
        this.region = region;
        this.name = name;
        rainCycle = new RainCycle(this, 40f);
    }

    /// <summary>The room with this index, or null.</summary>
    public AbstractRoom GetAbstractRoom(int room)
    {
        int i = room - firstRoomIndex;
        if (i >= 0 && i < abstractRooms.Length && abstractRooms[i] != null && abstractRooms[i].index == room) return abstractRooms[i];
        foreach (AbstractRoom r in abstractRooms)
            if (r != null && r.index == room) return r;
        return null;
    }

    /// <summary>The room with this name, or null.</summary>
    public AbstractRoom GetAbstractRoom(string room)
    {
        foreach (AbstractRoom r in abstractRooms)
            if (r != null && r.name == room) return r;
        return null;
    }

    public AbstractRoom GetAbstractRoom(WorldCoordinate coord) => GetAbstractRoom(coord.room);

    /// <summary>Realizes the room when it is not realized yet.</summary>
    public void ActivateRoom(AbstractRoom room)
    {
        if (room != null && room.realizedRoom == null) room.RealizeRoom(this, game);
    }
    public void ActivateRoom(int room) => ActivateRoom(GetAbstractRoom(room));

    /// <summary>Rooms carry no map position here, so a room position is its own world position.</summary>
    public Vector2 RoomToWorldPos(Vector2 inRoomPos, int room) => inRoomPos;

    /// <summary>Travel distance along the sky highways: path finding is not rebuilt, so the straight distance in tiles between the two coordinates.</summary>
    public int SkyHighwayDistanceBetweenNodes(WorldCoordinate a, WorldCoordinate b) => (int)Vector2.Distance(new Vector2(a.x, a.y), new Vector2(b.x, b.y));

    public virtual void SpawnGhost() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (World self) => { }, this);
}
