// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

public partial class Room
{
    /// <summary>One cell of a room's grid: its terrain, poles, shortcut mark and water.</summary>
    public partial class Tile
    {
        public int X;
        public int Y;
        public TerrainType Terrain;
        public bool verticalBeam;
        public bool horizontalBeam;
        public bool wallbehind;
        public bool wormGrass;
        /// <summary>Shortcut mark: -1 none, otherwise the kind of shortcut tile.</summary>
        public int shortCut = -1;
        /// <summary>0 dry, 1 water surface, 2 deep water.</summary>
        public int waterInt;

        public Tile(int x, int y, TerrainType terrain)
        {
            X = x;
            Y = y;
            Terrain = terrain;
        }

        public bool Solid => Terrain == TerrainType.Solid;
        public bool AnyBeam => verticalBeam || horizontalBeam;
        public bool WaterSurface => waterInt == 1;
        public bool DeepWater => waterInt == 2;
        public bool AnyWater => waterInt > 0;

        public partial class TerrainType : ExtEnum<TerrainType>
        {
            public TerrainType(string value, bool register = false) : base(value, register) { }
            public static readonly TerrainType Air = new TerrainType("Air", true);
            public static readonly TerrainType Solid = new TerrainType("Solid", true);
            public static readonly TerrainType Slope = new TerrainType("Slope", true);
            public static readonly TerrainType Floor = new TerrainType("Floor", true);
            public static readonly TerrainType ShortcutEntrance = new TerrainType("ShortcutEntrance", true);
        }
    }
}
