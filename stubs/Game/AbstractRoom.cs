// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// A room of the world whether or not it is realized: its name, index, connections, nodes and the
/// entities in it (creatures also listed in <see cref="creatures"/>, den dwellers in
/// <see cref="entitiesInDens"/>).
/// </summary>
public partial class AbstractRoom
{
    public string name;
    public int index;
    /// <summary>Index of the room each exit leads to, by exit node; -1 for none.</summary>
    public int[] connections;
    public World world;
    public Room realizedRoom;
    public IntVector2 size;
    public AbstractRoomNode[] nodes = new AbstractRoomNode[0];

    public List<AbstractWorldEntity> entities = new List<AbstractWorldEntity>();
    public List<AbstractCreature> creatures = new List<AbstractCreature>();
    public List<AbstractWorldEntity> entitiesInDens = new List<AbstractWorldEntity>();

    public bool shelter;
    public bool gate;
    public bool offScreenDen;
    public bool scavengerOutpost;
    public bool isAncientShelter;

    public AbstractRoom(string name, int[] connections, int index, int swarmRoomIndex, int shelterIndex, int gateIndex)
    {
        this.name = name;
        this.connections = connections ?? new int[0];
        this.index = index;
        shelter = shelterIndex > -1;
        gate = gateIndex > -1;
    }

    /// <summary>
    /// Reads the room's size from the layout line of its room file ("width*height|...") and makes
    /// one exit node per row of the connection map.
    /// </summary>
    public void InitNodes(int[][] connMap, string layout)
    {
        if (layout != null)
        {
            string[] dims = layout.Split('|')[0].Split('*');
            if (dims.Length == 2 && int.TryParse(dims[0], out int w) && int.TryParse(dims[1], out int h))
                size = new IntVector2(w, h);
        }
        int count = connMap != null ? connMap.Length : 0;
        nodes = new AbstractRoomNode[count];
        for (int i = 0; i < count; i++)
            nodes[i] = new AbstractRoomNode(i < connections.Length ? AbstractRoomNode.Type.Exit : AbstractRoomNode.Type.Den, i < connections.Length ? connections[i] : -1, 1);
    }

    /// <summary>Adds an entity to the room (to the den list when it is in a den).</summary>
    public void AddEntity(AbstractWorldEntity ent)
    {
        if (ent == null) return;
        if (ent.InDen)
        {
            if (!entitiesInDens.Contains(ent)) entitiesInDens.Add(ent);
            return;
        }
        if (!entities.Contains(ent)) entities.Add(ent);
        if (ent is AbstractCreature c && !creatures.Contains(c)) creatures.Add(c);
    }

    public void RemoveEntity(AbstractWorldEntity ent)
    {
        entities.Remove(ent);
        entitiesInDens.Remove(ent);
        if (ent is AbstractCreature c) creatures.Remove(c);
    }

    /// <summary>Puts the entity in a den of this room; a creature is told it enters the den at its position.</summary>
    public virtual void MoveEntityToDen(AbstractWorldEntity ent) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, AbstractWorldEntity ent) =>
    {
        self.RemoveEntity(ent);
        ent.InDen = true;
        self.AddEntity(ent);
        if (ent is AbstractCreature c) c.IsEnteringDen(c.pos);
    }, this, ent);

    /// <summary>Takes the entity out of its den into the room; a creature is told it exits the den.</summary>
    public void MoveEntityOutOfDen(AbstractWorldEntity ent)
    {
        entitiesInDens.Remove(ent);
        ent.InDen = false;
        AddEntity(ent);
        if (ent is AbstractCreature c) c.IsExitingDen();
    }

    /// <summary>The exit node that leads to the given room, or -1.</summary>
    public virtual int ExitIndex(int targetRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, int targetRoom) => Array.IndexOf(self.connections, targetRoom), this, targetRoom);

    /// <summary>Makes the realized room when there is none yet.</summary>
    public void RealizeRoom(World world, RainWorldGame game)
    {
        if (realizedRoom == null) realizedRoom = new Room(game, world, this, false);
    }

    public virtual void Abstractize() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self) =>
    {
        self.realizedRoom = null;
    }, this);

    /// <summary>Drops the entities slated for deletion, then advances the creatures of the room, and those in its dens, by the ticks passed.</summary>
    public virtual void Update(int timePassed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractRoom self, int timePassed) =>
    {
        foreach (AbstractWorldEntity e in self.entities.Concat(self.entitiesInDens).ToArray())
            if (e.slatedForDeletion) self.RemoveEntity(e);
        foreach (AbstractCreature c in self.creatures.ToArray())
            c.Update(timePassed);
        foreach (AbstractWorldEntity e in self.entitiesInDens.ToArray())
            if (e is AbstractCreature c && self.entitiesInDens.Contains(c)) c.InDenUpdate(timePassed);
    }, this, timePassed);
}
