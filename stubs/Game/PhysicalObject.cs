// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PhysicalObject : UpdatableAndDeletable
{
    public AbstractPhysicalObject abstractPhysicalObject;
    public BodyChunk[] bodyChunks = new BodyChunk[0];
    public PhysicalObject.BodyChunkConnection[] bodyChunkConnections = new PhysicalObject.BodyChunkConnection[0];
    /// <summary>The grasps that hold this object (kept by <see cref="Creature.Grab"/> and <see cref="Creature.Grasp.Release"/>).</summary>
    public List<Creature.Grasp> grabbedBy = new List<Creature.Grasp>();
    public GraphicsModule graphicsModule;
    public int collisionLayer;
    public bool CollideWithObjects = true;

    /// <summary>The plain bite of a one-bite edible: the eater's ObjectEaten runs, the grasp ends and the object is gone.</summary>
    protected void EatenInOneBite(Creature.Grasp grasp)
    {
        if (grasp != null && grasp.grabber is Player player && this is IPlayerEdible edible) player.ObjectEaten(edible);
        grasp?.Release();
        Destroy();
    }
    public bool canBeHitByWeapons = true;
    public float gravity = 0.9f;
    public float buoyancy;
    public float bounce;

    public PhysicalObject(AbstractPhysicalObject abstractPhysicalObject)
    {
        this.abstractPhysicalObject = abstractPhysicalObject;
        if (abstractPhysicalObject != null)
        {
            abstractPhysicalObject.realizedObject = this;
        }
    }

    protected PhysicalObject() : this(null) { }

    public BodyChunk firstChunk => bodyChunks.Length > 0 ? bodyChunks[0] : null;

    public BodyChunk RandomChunk => bodyChunks.Length > 0 ? bodyChunks[UnityEngine.Random.Range(0, bodyChunks.Length)] : null;

    public float TotalMass
    {
        get
        {
            float mass = 0f;
            for (int i = 0; i < bodyChunks.Length; i++)
            {
                mass += bodyChunks[i].mass;
            }
            return mass;
        }
    }

    /// <summary>Whether the object falls through platforms.</summary>
    public virtual bool GoThroughFloors { get; set; }

    /// <summary>The room's gravity; 0 when the object is in no room.</summary>
    public float EffectiveRoomGravity => room == null ? 0f : room.gravity;

    /// <summary>How far the object is under water (mean of its chunks).</summary>
    public float Submersion
    {
        get
        {
            if (bodyChunks.Length == 0)
            {
                return 0f;
            }
            float sum = 0f;
            for (int i = 0; i < bodyChunks.Length; i++)
            {
                sum += bodyChunks[i].submersion;
            }
            return sum / bodyChunks.Length;
        }
    }

    /// <summary>Sets the layer; in a room the object moves to that layer's list of physical objects.</summary>
    public void ChangeCollisionLayer(int newLayer)
    {
        if (room != null)
        {
            foreach (List<PhysicalObject> layer in room.physicalObjects)
            {
                layer.Remove(this);
            }
            if (newLayer >= 0 && newLayer < room.physicalObjects.Length)
            {
                room.physicalObjects[newLayer].Add(this);
            }
        }
        collisionLayer = newLayer;
    }

    /// <summary>Physics push between two chunks: not computed here.</summary>
    public void WeightedPush(int A, int B, Vector2 dir, float frc)
    {
    }

    /// <summary>Physics push out of a circle: not computed here.</summary>
    public void PushOutOf(Vector2 pos, float rad, int exceptedChunk)
    {
    }

    /// <summary>Every grasp on this object is released (its own grasps too when evenMe).</summary>
    public void AllGraspsLetGoOfThisObject(bool evenMe)
    {
        for (int i = grabbedBy.Count - 1; i >= 0; i--)
        {
            if (i < grabbedBy.Count && (evenMe || grabbedBy[i].grabber != this))
            {
                grabbedBy[i].Release();
            }
        }
    }

    /// <summary>True when the tile at the chunk's tile plus (relativeX, relativeY) is solid.</summary>
    public bool IsTileSolid(int bChunk, int relativeX, int relativeY)
    {
        if (room == null)
        {
            return false;
        }
        IntVector2 tile = room.GetTilePosition(bodyChunks[bChunk].pos);
        return room.GetTile(tile.x + relativeX, tile.y + relativeY).Solid;
    }

    /// <summary>Adds the object to the room and puts its chunks at its abstract tile.</summary>
    public virtual void PlaceInRoom(Room placeRoom)
    {
        placeRoom.AddObject(this);
        if (abstractPhysicalObject != null && abstractPhysicalObject.pos.TileDefined)
        {
            Vector2 middle = placeRoom.MiddleOfTile(abstractPhysicalObject.pos.Tile);
            for (int i = 0; i < bodyChunks.Length; i++)
            {
                bodyChunks[i].HardSetPosition(middle);
            }
        }
        NewRoom(placeRoom);
    }

    public virtual void NewRoom(Room newRoom)
    {
    }

    public virtual void Collide(PhysicalObject otherObject, int myChunk, int otherChunk) { }
    public virtual void TerrainImpact(int chunk, IntVector2 direction, float speed, bool firstContact) { }
    public virtual void GraphicsModuleUpdated(bool actuallyViewed, bool eu) { }
    public virtual void RemoveGraphicsModule() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PhysicalObject self) => { self.graphicsModule = null; }, this);
}
