// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using RWCustom;

/// <summary>One step of a path: how a creature moves from one coordinate to another.</summary>
public partial struct MovementConnection : IEquatable<MovementConnection>
{
    public MovementConnection.MovementType type;
    public WorldCoordinate startCoord;
    public WorldCoordinate destinationCoord;
    public int distance;

    public MovementConnection(MovementConnection.MovementType type, WorldCoordinate startCoord, WorldCoordinate destinationCoord, int distance)
    {
        this.type = type;
        this.startCoord = startCoord;
        this.destinationCoord = destinationCoord;
        this.distance = distance;
    }

    public IntVector2 StartTile => startCoord.Tile;

    public IntVector2 DestTile => destinationCoord.Tile;

    public bool IsDrop => type == MovementConnection.MovementType.DropToFloor;

    public bool Equals(MovementConnection other) => type == other.type && startCoord == other.startCoord && destinationCoord == other.destinationCoord && distance == other.distance;

    public override bool Equals(object obj) => obj is MovementConnection other && Equals(other);

    public override int GetHashCode() => (startCoord.GetHashCode() * 397) ^ destinationCoord.GetHashCode();

    public static bool operator ==(MovementConnection a, MovementConnection b) => a.Equals(b);

    public static bool operator !=(MovementConnection a, MovementConnection b) => !a.Equals(b);
}
