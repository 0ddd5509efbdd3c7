// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;

/// <summary>An entity's identity: the spawner it came from and its number. Two IDs are equal when their numbers are.</summary>
public partial struct EntityID : IEquatable<EntityID>
{
    public int spawner;
    public int number;

    public EntityID(int spawner, int number)
    {
        this.spawner = spawner;
        this.number = number;
    }

    /// <summary>The seed for the entity's random look and traits.</summary>
    public int RandomSeed => number;

    public bool Equals(EntityID other) => number == other.number;

    public override bool Equals(object obj) => obj is EntityID other && Equals(other);

    public override int GetHashCode() => number;

    public static bool operator ==(EntityID a, EntityID b) => a.Equals(b);

    public static bool operator !=(EntityID a, EntityID b) => !a.Equals(b);

    public override string ToString() => "ID." + spawner + "." + number;
}
