// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

public partial class AbstractPhysicalObject : AbstractWorldEntity
{
    public AbstractPhysicalObject.AbstractObjectType type;
    /// <summary>The object in a realized room; null while it is abstract.</summary>
    public PhysicalObject realizedObject;
    /// <summary>Every stick this object is one side of (kept by <see cref="AbstractObjectStick"/>).</summary>
    public List<AbstractPhysicalObject.AbstractObjectStick> stuckObjects = new List<AbstractPhysicalObject.AbstractObjectStick>();

    public AbstractPhysicalObject(World world, AbstractPhysicalObject.AbstractObjectType type, PhysicalObject realizedObject, WorldCoordinate pos, EntityID ID) : base(world, pos, ID)
    {
        this.type = type;
        this.realizedObject = realizedObject;
    }

    /// <summary>The object as save text, "ID.spawner.number&lt;oA&gt;type&lt;oA&gt;room.x.y.node" (what <see cref="SaveState.AbstractPhysicalObjectFromString"/> reads).</summary>
    public override string ToString() => ID.ToString() + "<oA>" + type.ToString() + "<oA>" + pos.SaveToString();

    /// <summary>Whether the story session keeps a persistent tracker for the object: none does here.</summary>
    public static bool UsesAPersistantTracker(AbstractPhysicalObject abs)
    {
        return false;
    }

    /// <summary>This object and every object joined to it through sticks, each once.</summary>
    public List<AbstractPhysicalObject> GetAllConnectedObjects()
    {
        List<AbstractPhysicalObject> list = new List<AbstractPhysicalObject> { this };
        for (int i = 0; i < list.Count; i++)
        {
            foreach (AbstractPhysicalObject.AbstractObjectStick stick in list[i].stuckObjects)
            {
                if (stick.A != null && !list.Contains(stick.A)) list.Add(stick.A);
                if (stick.B != null && !list.Contains(stick.B)) list.Add(stick.B);
            }
        }
        return list;
    }

    /// <summary>Ends every stick this object is a side of.</summary>
    public void LoseAllStuckObjects()
    {
        for (int i = stuckObjects.Count - 1; i >= 0; i--)
        {
            if (i < stuckObjects.Count)
            {
                stuckObjects[i].Deactivate();
            }
        }
    }

    /// <summary>Moves the object to the coordinate; a new room takes it from the old room's entities to the new one's.</summary>
    public virtual void Move(WorldCoordinate newCoord)
    {
        MoveToCoordinate(newCoord);
    }

    protected void MoveToCoordinate(WorldCoordinate newCoord)
    {
        if (newCoord.room != pos.room && world != null)
        {
            AbstractRoom oldRoom = world.GetAbstractRoom(pos.room);
            AbstractRoom newRoom = world.GetAbstractRoom(newCoord.room);
            pos = newCoord;
            oldRoom?.RemoveEntity(this);
            newRoom?.AddEntity(this);
        }
        pos = newCoord;
    }

    /// <summary>Makes the realized object of the object's type when there is none yet; a type without its own class gets a plain one-chunk carryable object.</summary>
    public virtual void Realize()
    {
        if (realizedObject != null)
        {
            return;
        }
        if (type == AbstractPhysicalObject.AbstractObjectType.Rock) realizedObject = new Rock(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.Spear) realizedObject = new Spear(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.ScavengerBomb) realizedObject = new ScavengerBomb(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.FlareBomb) realizedObject = new FlareBomb(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.FirecrackerPlant) realizedObject = new FirecrackerPlant(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.JellyFish) realizedObject = new JellyFish(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.EggBugEgg) realizedObject = new EggBugEgg(this);
        else if (type == AbstractPhysicalObject.AbstractObjectType.SSOracleSwarmer || type == AbstractPhysicalObject.AbstractObjectType.SLOracleSwarmer) realizedObject = new OracleSwarmer(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.VultureMask) realizedObject = new VultureMask(this, world);
        else if (type == AbstractPhysicalObject.AbstractObjectType.Mushroom) realizedObject = new Mushroom(this);
        else realizedObject = new PlayerCarryableItem(this);
    }

    /// <summary>Realizes the object and places it in its room's realized room.</summary>
    public virtual void RealizeInRoom()
    {
        AbstractRoom abstractRoom = Room;
        if (abstractRoom == null || abstractRoom.realizedRoom == null)
        {
            return;
        }
        Realize();
        realizedObject.PlaceInRoom(abstractRoom.realizedRoom);
    }
}
