// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>What a player did this cycle.</summary>
public partial class PlayerSessionRecord
{
    public List<PhysicalObject> eats = new List<PhysicalObject>();

    /// <summary>Records an eaten object.</summary>
    public virtual void AddEat(PhysicalObject eatenObject)
    {
        eats.Add(eatenObject);
    }
}
