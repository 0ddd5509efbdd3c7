// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class UpdatableAndDeletable
{
    /// <summary>The room the object is in; null when it is in no realized room.</summary>
    public Room room;
    /// <summary>Set by <see cref="Destroy"/>; the room drops such objects.</summary>
    public bool slatedForDeletetion;
    /// <summary>The "eu" flag of the last Update call.</summary>
    public bool evenUpdate;

    public virtual void Update(bool eu)
    {
        evenUpdate = eu;
    }

    public virtual void Destroy()
    {
        slatedForDeletetion = true;
    }

    /// <summary>Takes the object out of its room's lists and clears <see cref="room"/>.</summary>
    public virtual void RemoveFromRoom()
    {
        if (room != null)
        {
            room.RemoveObject(this);
        }
        room = null;
    }
}
