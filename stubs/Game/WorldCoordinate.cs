// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using RWCustom;

/// <summary>A place in the world: room index, tile x/y (-1 = no tile) and abstract node (-1 = no node).</summary>
public partial struct WorldCoordinate : IEquatable<WorldCoordinate>
{
    public int room;
    public int x;
    public int y;
    public int abstractNode;
    /// <summary>The room name read by <see cref="FromString"/> when it was not a room number.</summary>
    public string unknownName;

    public WorldCoordinate(int room, int x, int y, int abstractNode)
    {
        this.room = room;
        this.x = x;
        this.y = y;
        this.abstractNode = abstractNode;
        unknownName = null;
    }

    public IntVector2 Tile
    {
        get => new IntVector2(x, y);
        set
        {
            x = value.x;
            y = value.y;
        }
    }

    public bool TileDefined => x > -1 && y > -1;

    public bool NodeDefined => abstractNode > -1;

    /// <summary>The room name this coordinate was read with, else the name of its room in the running game's world; null when neither is known.</summary>
    public string ResolveRoomName()
    {
        if (unknownName != null) return unknownName;
        RainWorldGame game = Custom.rainWorld != null && Custom.rainWorld.processManager != null ? Custom.rainWorld.processManager.currentMainLoop as RainWorldGame : null;
        AbstractRoom r = game != null && game.world != null ? game.world.GetAbstractRoom(room) : null;
        return r != null ? r.name : null;
    }

    /// <summary>"room.x.y.abstractNode"; <see cref="FromString"/> reads it back.</summary>
    public string SaveToString() => string.Concat(unknownName ?? room.ToString(), ".", x.ToString(), ".", y.ToString(), ".", abstractNode.ToString());

    public static WorldCoordinate FromString(string s)
    {
        string[] parts = s.Split('.');
        WorldCoordinate coord = new WorldCoordinate(-1, int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
        if (int.TryParse(parts[0], out int roomIndex))
        {
            coord.room = roomIndex;
        }
        else
        {
            coord.unknownName = parts[0];
        }
        return coord;
    }

    public bool Equals(WorldCoordinate other) => room == other.room && x == other.x && y == other.y && abstractNode == other.abstractNode;

    public override bool Equals(object obj) => obj is WorldCoordinate other && Equals(other);

    public override int GetHashCode() => ((room * 397 ^ x) * 397 ^ y) * 397 ^ abstractNode;

    /// <summary>The coordinate moved by a number of tiles (same room and node).</summary>
    public static WorldCoordinate operator +(WorldCoordinate a, IntVector2 b)
    {
        WorldCoordinate moved = a;
        moved.x += b.x;
        moved.y += b.y;
        return moved;
    }

    public static bool operator ==(WorldCoordinate a, WorldCoordinate b) => a.Equals(b);

    public static bool operator !=(WorldCoordinate a, WorldCoordinate b) => !a.Equals(b);

    public override string ToString() => "WorldCoordinate: " + room + " " + x + " " + y + " " + abstractNode;
}
