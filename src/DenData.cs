/*
 * Keeps creatures and items stashed in one den and moves them between that stash and the den's
 * abstract room, killing realized non-player creatures on entry and realizing entities again on
 * exit. It also turns the stash into a tagged string for saving and rebuilds it from that string.
 * Sections are split by "<den>", each key is split from its value by "<denB>", and list entries
 * are split by "<denCR>" or "<denOB>". The room used by every move comes from the Room property,
 * which reads the shared game world unless an override has been set.
 */
using System;
using System.Collections.Generic;
using MoreSlugcats;
using QuasaRen;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Linq;
using Mono.Cecil;
using UnityEngine;
using static QuasaRen.Main;

public class DenData
{
    /// <summary>
    /// The room index of this coordinate selects the room for Room and offscreenDen, and its
    /// abstractNode is matched against loaded creatures in FromString.
    /// </summary>
    public WorldCoordinate pos;
    public string roomname;
    public string regionname;
    public List<AbstractPhysicalObject> objects = new List<AbstractPhysicalObject>();
    public List<AbstractCreature> creatures = new List<AbstractCreature>();

    /// <summary>
    /// While non-null, Room returns this instead of looking up pos.room in the world.
    /// </summary>
    AbstractRoom roomOverride;

    public DenData(WorldCoordinate pos, string roomname, string regionname)
    {
        this.pos = pos;
        this.roomname = roomname;
        this.regionname = regionname;
    }
    /// <summary>
    /// A creature already stored is ignored. A realized non-player creature is given the den's
    /// realized room only for the Die call, and its room is cleared afterwards; players are stored
    /// alive. The creature is then taken out of the room's creatures, entities and entitiesInDens
    /// lists.
    /// </summary>
    public void storeCreature(AbstractCreature creature)
    {
        if (creatures.Contains(creature)) { return; }
        if (creature.realizedCreature != null)
        {
            if(!(creature.realizedCreature is Player))
            {
                creature.realizedCreature.room = Room.realizedRoom;
                creature.realizedCreature.Die();
                creature.realizedCreature.room = null;
            }

        }
        creatures.Add(creature);
        Room.creatures.Remove(creature);
        Room.entities.Remove(creature);
        Room.entitiesInDens.Remove(creature);
    }
    /// <summary>
    /// Creatures are refused here and must go through storeCreature. In a story session the
    /// object's persistent tracker is dropped while it is stashed.
    /// </summary>
    public void storeObject(AbstractPhysicalObject obj)
    {
        if (objects.Contains(obj) || obj is AbstractCreature ) { return; }
        objects.Add(obj);
        if (storysession) { game.GetStorySession.RemovePersistentTracker(obj); }
        Room.entities.Remove(obj);
        Room.entitiesInDens.Remove(obj);
    }
    /// <summary>
    /// An index outside 0 to Count-1 returns null and changes nothing. The creature is put back
    /// into the room's creatures and entitiesInDens lists but not entities, then realized, and it
    /// is moved into the realized room only if that room is loaded.
    /// </summary>
    public AbstractCreature obtainCreature(int i)
    {
        if (i < 0 || !(i < creatures.Count)) { return null; }
        AbstractCreature creature = creatures[i];
        creatures.RemoveAt(i);
        Room.creatures.Add(creature);
        Room.entitiesInDens.Add(creature);
        creature.Realize();
        if (Room.realizedRoom != null)
        {
            creature.realizedCreature.NewRoom(Room.realizedRoom);
        }
        return creature;
    }
    /// <summary>
    /// Mirrors obtainCreature for items. The persistent tracker is re-added only for objects that
    /// use one, which undoes what storeObject removed.
    /// </summary>
    public AbstractPhysicalObject obtainObject(int i) {

        if (i < 0 || !(i < objects.Count)) { return null; }
        AbstractPhysicalObject apo = objects[i];
        objects.RemoveAt(i);
        Room.entitiesInDens.Add(apo);
        apo.Realize();
        if (storysession&&AbstractPhysicalObject.UsesAPersistantTracker(apo)) { game.GetStorySession.AddNewPersistentTracker(apo); }
        if (Room.realizedRoom != null)
        {
            apo.realizedObject.NewRoom(Room.realizedRoom);
        }

        return apo;
    }
    /// <summary>
    /// Matches by reference and searches creatures first for an AbstractCreature. A creature
    /// missing from creatures is still looked for in objects, and null means the entity is not
    /// stored here.
    /// </summary>
    public AbstractPhysicalObject obtainObj(AbstractPhysicalObject obj)
    {
        if (obj is AbstractCreature && creatures.IndexOf(obj as AbstractCreature) > -1)
        {
            return obtainCreature(creatures.IndexOf(obj as AbstractCreature));
        }
        else if (objects.IndexOf(obj) > -1)
        {
            return obtainObject(objects.IndexOf(obj));
        }
        return null;
    }
    public override string ToString()
    {
        if (creatures.Count == 0 && objects.Count == 0) { return ""; }//if nothing is in the den return nothing
        // For example, a den holding one creature reads
        // "Pos<denB>…<den>Room<denB>…<den>Region<denB>…<den>Crits<denB>…".
        string result = "Pos" + "<denB>" + pos.SaveToString() + "<den>" +
            "Room" + "<denB>" + roomname + "<den>" +
            "Region" + "<denB>" + regionname;
        if (creatures.Count > 0)
        {
            string crits = "<den>Crits<denB>";
            foreach (AbstractCreature crit in creatures)
            {
                // The separator is left off only for the first entry, which is detected by the
                // string still equalling its bare header.
                crits += (crits == "<den>Crits<denB>" ? "" : "<denCR>") + SaveState.AbstractCreatureToStringStoryWorld(crit, pos);
            }
            result += crits;
        }
        if (objects.Count > 0)
        {
            string objs = "<den>Objs<denB>";
            foreach (AbstractPhysicalObject obj in objects)
            {
                objs += (objs == "<den>Objs<denB>" ? "" : "<denOB>") + obj.ToString();
            }
            result += objs;
        }

        return result;
    }

    /// <summary>
    /// Unknown keys are ignored, and null is returned when Pos, Room or Region is missing. A
    /// section without "&lt;denB&gt;" makes keyAndValue[1] out of range, and that
    /// IndexOutOfRangeException is a SystemException, so the catch below returns null too.
    /// </summary>
    public static DenData FromString(World world, string data)
    {
        try
        {
            WorldCoordinate? denCoordinate = null;
            string denRoomName = "";
            string denRegionName = "";
            List<AbstractCreature> createdCreatures = new List<AbstractCreature>();
            List<AbstractPhysicalObject> createdObjects = new List<AbstractPhysicalObject>();
            string[] sections = Regex.Split(data, "<den>");
            foreach (string datum in sections)
            {
                string[] keyAndValue = Regex.Split(datum, "<denB>");
                if (keyAndValue[0] == "Pos")
                {
                    denCoordinate = WorldCoordinate.FromString(keyAndValue[1]);
                }
                else if (keyAndValue[0] == "Room")
                {
                    denRoomName = keyAndValue[1];
                }
                else if (keyAndValue[0] == "Region")
                {
                    denRegionName = keyAndValue[1];
                }
                else if (keyAndValue[0] == "Crits")
                {
                    string[] crits = Regex.Split(keyAndValue[1], "<denCR>");
                    foreach (string crit in crits)
                    {
                        if (crit == "") { continue; }
                        // Each creature is parsed with a default coordinate, and CycleTick then
                        // advances its state by one cycle.
                        AbstractCreature creature = SaveState.AbstractCreatureFromString(world, crit, false, new WorldCoordinate());
                        if (creature != null)
                        {
                            createdCreatures.Add(creature);
                            creature.state.CycleTick();
                        }
                    }
                }
                else if (keyAndValue[0] == "Objs")
                {
                    string[] objs = Regex.Split(keyAndValue[1], "<denOB>");
                    foreach (string obj in objs)
                    {
                        if (obj == "") { continue; }
                        AbstractPhysicalObject apo = SaveState.AbstractPhysicalObjectFromString(world, obj);
                        if (apo != null)
                        {
                            createdObjects.Add(apo);
                        }
                    }
                }
            }
            if (denRoomName != "" && denRegionName != "" && denCoordinate != null) { 
                DenData result = new DenData((WorldCoordinate)denCoordinate, denRoomName, denRegionName);
                if (createdCreatures.Count != 0)
                {
                    // The loop runs backwards so RemoveAt does not shift entries that have not
                    // been checked yet.
                    for (int i = createdCreatures.Count - 1; i >= 0; i--)
                    {
                        if(createdCreatures[i].creatureTemplate.meatPoints > 0 && createdCreatures[i].state != null && createdCreatures[i].state.meatLeft <= 0)
                            createdCreatures.RemoveAt(i);//remove creatures that can be eaten for meat but have none left.
                    }
                    //world.regionState.loadedCreatures is a list of creatures who are loaded into a region, but not active in a room
                    //at this stage of region loading, the creatures just at this point went unloaded, which is irrelevant to them being in the den
                    //since they shouldn't be spawned anyway, so it can be ignored for our purposes.
                    if (createdCreatures.Count != 0 && world.regionState.loadedCreatures.Count != 0)
                    {
                        for (int i = 0; i < world.regionState.loadedCreatures.Count; i++)
                        {
                            AbstractCreature ac = world.regionState.loadedCreatures[i];
                            if (ac.pos.room == ((WorldCoordinate)denCoordinate).room && ac.pos.abstractNode == ((WorldCoordinate)denCoordinate).abstractNode)
                            {
                                // The break limits this to a single removal, chosen at random,
                                // even when several loaded creatures share the den's room and
                                // node.
                                createdCreatures.RemoveAt(UnityEngine.Random.Range(0,createdCreatures.Count));
                                //spawned creatures must have a creature to leave empty for themselves. This will render it unable 
                                //to accept the spawned creature, but not mess up anything because of how the existing infrastructure works.
                                break;
                            }
                        }
                    }
                }
                // The parsed lists are assigned directly and replace the empty lists made by the
                // constructor.
                result.creatures = createdCreatures;
                result.objects = createdObjects;
                return result;
            }

        }
        catch (SystemException)
        {
            return null;
        }
        return null;
    }

    /// <summary>
    /// Every store and obtain method reads this property, so setting an override redirects all
    /// later moves to that room.
    /// </summary>
    public AbstractRoom Room
    {
        get{
            if (roomOverride != null) { return roomOverride; }
            return game.world.GetAbstractRoom(pos.room);
        }
        set
        {
            roomOverride = value;
        }
    }

    /// <summary>
    /// This reads pos.room directly, so a room override does not affect it.
    /// </summary>
    public bool offscreenDen
    {
        get
        {
            return game.world.GetAbstractRoom(this.pos.room).offScreenDen;
        }
    }

    /// <summary>
    /// An offscreen den gets 10 slots and any other den gets 5.
    /// </summary>
    public int storageCapacity { get { return offscreenDen ? 10 : 5; } }

    /// <summary>
    /// Builds a new list each call, with creatures first and then objects, so changing the returned
    /// list leaves the stash unchanged.
    /// </summary>
    public List<AbstractPhysicalObject> storedObjects { 
        get
        {
            List<AbstractPhysicalObject> result = new List<AbstractPhysicalObject>();
            foreach (var item in creatures)
            {
                result.Add(item);
            }
            foreach (var item in objects)
            {
                result.Add(item);
            }
            return result;
        }
    }
}
