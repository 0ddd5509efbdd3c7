// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using UnityEngine;
using RWCustom;

/// <summary>
/// A room's per-tile AI data, read off the room's tiles when first asked for: a tile with a pole is
/// Climb; one with solid ground below is Floor; one walled in on two opposite sides is Corridor
/// (and a narrow space); one next to a wall is Wall; any other open tile is Air, and a solid tile
/// is Solid. Floor altitude counts the open tiles down to solid ground. Positions outside the
/// room use the nearest edge tile.
/// </summary>
public partial class AImap
{
    public static readonly AItile.Accessibility Air = new AItile.Accessibility("Air", true);
    public static readonly AItile.Accessibility Solid = new AItile.Accessibility("Solid", true);

    public Room room;
    /// <summary>The AI tile of each room tile, [x, y].</summary>
    public AItile[,] map;

    public AImap(Room room)
    {
        this.room = room;
    }

    /// <summary>Reads every tile's AI data off the room's current tiles.</summary>
    public void Build()
    {
        int w = room.TileWidth, h = room.TileHeight;
        map = new AItile[w, h];
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                Room.Tile t = room.GetTile(x, y);
                bool left = room.GetTile(x - 1, y).Solid, right = room.GetTile(x + 1, y).Solid;
                bool down = room.GetTile(x, y - 1).Solid, up = room.GetTile(x, y + 1).Solid;
                AItile.Accessibility acc;
                if (t.Solid) acc = Solid;
                else if (t.AnyBeam) acc = AItile.Accessibility.Climb;
                else if ((left && right) || (up && down)) acc = AItile.Accessibility.Corridor;
                else if (down) acc = AItile.Accessibility.Floor;
                else if (left || right || up) acc = AItile.Accessibility.Wall;
                else acc = Air;
                AItile ai = new AItile(acc);
                ai.narrowSpace = !t.Solid && ((left && right) || (up && down));
                int alt = 0;
                while (y - alt - 1 >= 0 && !room.GetTile(x, y - alt - 1).Solid) alt++;
                ai.floorAltitude = t.Solid ? 0 : (y - alt - 1 >= 0 ? alt : int.MaxValue);
                ai.smoothedFloorAltitude = ai.floorAltitude;
                map[x, y] = ai;
            }
        }
    }

    public AItile getAItile(int x, int y)
    {
        if (map == null || map.GetLength(0) != room.TileWidth || map.GetLength(1) != room.TileHeight) Build();
        if (map.GetLength(0) == 0 || map.GetLength(1) == 0) return new AItile(Solid);
        return map[Math.Max(0, Math.Min(map.GetLength(0) - 1, x)), Math.Max(0, Math.Min(map.GetLength(1) - 1, y))];
    }
    public AItile getAItile(IntVector2 pos) => getAItile(pos.x, pos.y);
    public AItile getAItile(Vector2 pos) => getAItile(room.GetTilePosition(pos));
    public AItile getAItile(WorldCoordinate pos) => getAItile(pos.x, pos.y);
    public AItile getClampedAItile(Vector2 pos) => getAItile(pos);

    /// <summary>A creature can stand in any tile that is not solid.</summary>
    public bool TileAccessibleToCreature(IntVector2 pos, CreatureTemplate template) => room.IsPositionInsideBoundries(pos) && !room.GetTile(pos).Solid;
    public bool TileAccessibleToCreature(Vector2 pos, CreatureTemplate template) => TileAccessibleToCreature(room.GetTilePosition(pos), template);

    /// <summary>Distance in tiles (chessboard rings) to the nearest solid tile, counted up to 20.</summary>
    public int getTerrainProximity(IntVector2 pos)
    {
        for (int r = 0; r <= 20; r++)
            for (int dx = -r; dx <= r; dx++)
                for (int dy = -r; dy <= r; dy++)
                    if (Math.Max(Math.Abs(dx), Math.Abs(dy)) == r && room.GetTile(pos.x + dx, pos.y + dy).Solid)
                        return r;
        return 21;
    }
    public int getTerrainProximity(Vector2 pos) => getTerrainProximity(room.GetTilePosition(pos));
    public int getTerrainProximity(WorldCoordinate pos) => getTerrainProximity(new IntVector2(pos.x, pos.y));
}
