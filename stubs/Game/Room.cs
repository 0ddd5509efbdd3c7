// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// A realized room: its tile grid (20 pixels a tile), its shortcuts, and the lists of objects in
/// it. Geometry queries compute on the tiles; drawing, sound and noise do nothing.
/// </summary>
public partial class Room
{
    public RainWorldGame game;
    public World world;
    public AbstractRoom abstractRoom;

    /// <summary>Every object that is updated each tick, in the order added.</summary>
    public List<UpdatableAndDeletable> updateList = new List<UpdatableAndDeletable>();
    /// <summary>Physical objects by collision layer (0, 1, 2).</summary>
    public List<PhysicalObject>[] physicalObjects = new List<PhysicalObject>[] { new List<PhysicalObject>(), new List<PhysicalObject>(), new List<PhysicalObject>() };
    public List<IDrawable> drawableObjects = new List<IDrawable>();

    /// <summary>The tile grid, [x, y] with y going up.</summary>
    public Tile[,] Tiles = new Tile[0, 0];
    public ShortcutData[] shortcuts = new ShortcutData[0];
    /// <summary>Entrance tile of each exit and den node, by node index.</summary>
    public IntVector2[] exitAndDenIndex = new IntVector2[0];
    /// <summary>Bottom-left corner of each camera view, in pixels.</summary>
    public Vector2[] cameraPositions = new Vector2[] { new Vector2(0f, 0f) };

    public RoomSettings roomSettings;
    public AImap aimap;
    public ClimbableVinesSystem climbableVines;
    public SocialEventRecognizer socialEventRecognizer;

    public bool water;
    public Water waterObject;
    /// <summary>Water surface height in tiles; below -10 counts as no water.</summary>
    public int defaultWaterLevel = -1;
    public bool waterInverted;
    public bool waterInFrontOfTerrain;
    public float gravity = 1f;

    /// <summary>Rooms load at once here, so a room is ready as soon as it is made.</summary>
    public bool readyForAI;
    public bool shortCutsReady;

    public Room(RainWorldGame game, World world, AbstractRoom abstractRoom, bool devUI)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, RainWorldGame game, World world, AbstractRoom abstractRoom, bool devUI) =>
        {
            self.game = game;
            self.world = world;
            self.abstractRoom = abstractRoom;
            self.roomSettings = new RoomSettings(abstractRoom != null ? abstractRoom.name : "");
            int w = abstractRoom != null ? Math.Max(0, abstractRoom.size.x) : 0;
            int h = abstractRoom != null ? Math.Max(0, abstractRoom.size.y) : 0;
            self.SetTiles(new Tile[w, h]);
            self.aimap = new AImap(self);
            self.socialEventRecognizer = new SocialEventRecognizer { room = self };
            self.readyForAI = true;
            self.shortCutsReady = true;
        }, this, game, world, abstractRoom, devUI);
    }

    /// <summary>Replaces the tile grid; empty cells become air tiles at their own position.</summary>
    public void SetTiles(Tile[,] tiles)
    {
        for (int x = 0; x < tiles.GetLength(0); x++)
            for (int y = 0; y < tiles.GetLength(1); y++)
                if (tiles[x, y] == null) tiles[x, y] = new Tile(x, y, Tile.TerrainType.Air);
        Tiles = tiles;
        if (aimap != null) aimap.map = null;
    }

    public int TileWidth => Tiles.GetLength(0);
    public int TileHeight => Tiles.GetLength(1);
    public float PixelWidth => TileWidth * 20f;
    public float PixelHeight => TileHeight * 20f;

    /// <summary>True while any camera shows this room.</summary>
    public bool BeingViewed
    {
        get
        {
            if (game == null || game.cameras == null) return false;
            foreach (RoomCamera cam in game.cameras)
                if (cam != null && cam.room == this) return true;
            return false;
        }
    }

    // ---- updating ----

    public virtual void AddObject(UpdatableAndDeletable obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, UpdatableAndDeletable obj) =>
    {
        if (obj == null) return;
        obj.room = self;
        self.updateList.Add(obj);
        if (obj is PhysicalObject po)
        {
            int layer = Math.Max(0, Math.Min(self.physicalObjects.Length - 1, po.collisionLayer));
            self.physicalObjects[layer].Add(po);
        }
        if (obj is IDrawable d) self.drawableObjects.Add(d);
    }, this, obj);

    public void RemoveObject(UpdatableAndDeletable obj)
    {
        updateList.Remove(obj);
        if (obj is PhysicalObject po)
            foreach (List<PhysicalObject> layer in physicalObjects) layer.Remove(po);
        if (obj is IDrawable d) drawableObjects.Remove(d);
    }

    /// <summary>Updates every object in the room once, and then its graphics module; objects slated for deletion or moved out are dropped.</summary>
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self) =>
    {
        bool eu = self.game != null && self.game.evenUpdate;
        foreach (UpdatableAndDeletable obj in self.updateList.ToArray())
        {
            if (obj.slatedForDeletetion || obj.room != self)
            {
                self.RemoveObject(obj);
                continue;
            }
            obj.Update(eu);
            if (obj is PhysicalObject po && po.graphicsModule != null) po.graphicsModule.Update();
        }
    }, this);

    // ---- sound and noise: nothing is played; a chunk sound gives back an inert emitter handle ----

    public ChunkSoundEmitter PlaySound(SoundID soundId, BodyChunk chunk) => PlaySound(soundId, chunk, false, 1f, 1f, false);
    public ChunkSoundEmitter PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch) => PlaySound(soundId, chunk, loop, vol, pitch, false);
    public virtual ChunkSoundEmitter PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition) => new ChunkSoundEmitter(soundId, chunk), this, soundId, chunk, loop, vol, pitch, randomStartPosition);
    public void PlaySound(SoundID soundId, Vector2 pos) => PlaySound(soundId, pos, 1f, 1f);
    public void PlaySound(SoundID soundId, Vector2 pos, float vol) => PlaySound(soundId, pos, vol, 1f);
    public virtual void PlaySound(SoundID soundId, Vector2 pos, float vol, float pitch) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, SoundID soundId, Vector2 pos, float vol, float pitch) => { }, this, soundId, pos, vol, pitch);
    public void PlaySound(SoundID soundId, float pan, float vol, float pitch) { }
    public void InGameNoise(Noise.InGameNoise noise) { }
    public void ScreenMovement(Vector2? pos, Vector2 bump, float shake) { }

    // ---- tiles ----

    public Tile GetTile(int x, int y)
    {
        if (TileWidth == 0 || TileHeight == 0) return new Tile(x, y, Tile.TerrainType.Solid);
        return Tiles[Math.Max(0, Math.Min(TileWidth - 1, x)), Math.Max(0, Math.Min(TileHeight - 1, y))];
    }
    public Tile GetTile(IntVector2 pos) => GetTile(pos.x, pos.y);
    public Tile GetTile(Vector2 pos) => GetTile(GetTilePosition(pos));
    public Tile GetTile(WorldCoordinate pos) => GetTile(pos.x, pos.y);

    public IntVector2 GetTilePosition(Vector2 pos) => new IntVector2((int)Math.Floor(pos.x / 20f), (int)Math.Floor(pos.y / 20f));

    public Vector2 MiddleOfTile(int x, int y) => new Vector2(10f + x * 20f, 10f + y * 20f);
    public Vector2 MiddleOfTile(IntVector2 pos) => MiddleOfTile(pos.x, pos.y);
    public Vector2 MiddleOfTile(Vector2 pos) => MiddleOfTile(GetTilePosition(pos));
    public Vector2 MiddleOfTile(WorldCoordinate pos) => MiddleOfTile(pos.x, pos.y);

    public WorldCoordinate GetWorldCoordinate(IntVector2 pos) => new WorldCoordinate(abstractRoom.index, pos.x, pos.y, -1);
    public WorldCoordinate GetWorldCoordinate(Vector2 pos) => GetWorldCoordinate(GetTilePosition(pos));
    public WorldCoordinate ToWorldCoordinate(IntVector2 pos) => GetWorldCoordinate(pos);
    public WorldCoordinate ToWorldCoordinate(Vector2 pos) => GetWorldCoordinate(pos);

    /// <summary>The entrance tile of an exit or den node, as a coordinate carrying that node.</summary>
    public WorldCoordinate LocalCoordinateOfNode(int node)
    {
        if (node >= 0 && node < exitAndDenIndex.Length)
            return new WorldCoordinate(abstractRoom.index, exitAndDenIndex[node].x, exitAndDenIndex[node].y, node);
        return new WorldCoordinate(abstractRoom.index, -1, -1, node);
    }

    public bool IsPositionInsideBoundries(IntVector2 pos) => pos.x >= 0 && pos.x < TileWidth && pos.y >= 0 && pos.y < TileHeight;

    /// <summary>Which way a slope tile rises, from which of its side and vertical neighbours are solid.</summary>
    public SlopeDirection IdentifySlope(int x, int y)
    {
        if (GetTile(x, y).Terrain != Tile.TerrainType.Slope) return SlopeDirection.Broken;
        bool left = GetTile(x - 1, y).Solid, right = GetTile(x + 1, y).Solid;
        bool down = GetTile(x, y - 1).Solid, up = GetTile(x, y + 1).Solid;
        if (left && down && !right && !up) return SlopeDirection.UpLeft;
        if (right && down && !left && !up) return SlopeDirection.UpRight;
        if (left && up && !right && !down) return SlopeDirection.DownLeft;
        if (right && up && !left && !down) return SlopeDirection.DownRight;
        return SlopeDirection.Broken;
    }

    public partial class SlopeDirection : ExtEnum<SlopeDirection>
    {
        public SlopeDirection(string value, bool register = false) : base(value, register) { }
        public static readonly SlopeDirection UpLeft = new SlopeDirection("UpLeft", true);
        public static readonly SlopeDirection UpRight = new SlopeDirection("UpRight", true);
        public static readonly SlopeDirection DownLeft = new SlopeDirection("DownLeft", true);
        public static readonly SlopeDirection DownRight = new SlopeDirection("DownRight", true);
        public static readonly SlopeDirection Broken = new SlopeDirection("Broken", true);
    }

    /// <summary>
    /// Tiles on the line from one tile to another (both ends included), in order. Returns how many
    /// there are; stops at the first solid tile when one is met (it is included).
    /// </summary>
    public int RayTraceTilesList(int x0, int y0, int x1, int y1, ref List<IntVector2> path)
    {
        if (path == null) path = new List<IntVector2>();
        path.Clear();
        int dx = Math.Abs(x1 - x0), sx = x0 < x1 ? 1 : -1;
        int dy = -Math.Abs(y1 - y0), sy = y0 < y1 ? 1 : -1;
        int err = dx + dy;
        while (true)
        {
            path.Add(new IntVector2(x0, y0));
            if (GetTile(x0, y0).Solid || (x0 == x1 && y0 == y1)) break;
            int e2 = 2 * err;
            if (e2 >= dy) { err += dy; x0 += sx; }
            if (e2 <= dx) { err += dx; y0 += sy; }
        }
        return path.Count;
    }

    /// <summary>Line of sight: no solid tile on the straight line between the two points.</summary>
    public bool VisualContact(Vector2 a, Vector2 b)
    {
        IntVector2 ta = GetTilePosition(a), tb = GetTilePosition(b);
        List<IntVector2> path = null;
        RayTraceTilesList(ta.x, ta.y, tb.x, tb.y, ref path);
        foreach (IntVector2 t in path)
            if (GetTile(t).Solid) return false;
        return true;
    }
    public bool VisualContact(WorldCoordinate a, WorldCoordinate b) => VisualContact(MiddleOfTile(a), MiddleOfTile(b));

    /// <summary>True when the point lies within the view (screen rectangle) of a camera in this room, grown by the margin.</summary>
    public bool ViewedByAnyCamera(Vector2 pos, float margin)
    {
        if (game == null || game.cameras == null) return false;
        foreach (RoomCamera cam in game.cameras)
        {
            if (cam == null || cam.room != this) continue;
            Vector2 size = game.rainWorld != null ? game.rainWorld.screenSize : new Vector2(1366f, 768f);
            if (pos.x > cam.pos.x - margin && pos.x < cam.pos.x + size.x + margin && pos.y > cam.pos.y - margin && pos.y < cam.pos.y + size.y + margin)
                return true;
        }
        return false;
    }

    // ---- shortcuts ----

    /// <summary>The shortcut that starts at this tile, or a dead end when none does.</summary>
    public ShortcutData shortcutData(IntVector2 pos)
    {
        foreach (ShortcutData s in shortcuts)
            if (s.StartTile == pos) return s;
        return new ShortcutData(this, ShortcutData.Type.DeadEnd, -1, pos, pos, new IntVector2[] { pos });
    }
    public ShortcutData shortcutData(Vector2 pos) => shortcutData(GetTilePosition(pos));

    /// <summary>The direction from a shortcut entrance towards its open (non-solid) side.</summary>
    public IntVector2 ShorcutEntranceHoleDirection(IntVector2 pos)
    {
        foreach (IntVector2 d in Custom.fourDirections)
            if (!GetTile(pos + d).Solid) return d;
        return new IntVector2(0, 0);
    }

    // ---- water ----

    /// <summary>Height of the water surface in pixels (the water object's, else from the default level).</summary>
    public float FloatWaterLevel(Vector2 pos)
    {
        if (!water) return -100f;
        if (waterObject != null) return waterObject.fWaterLevel;
        return MiddleOfTile(0, defaultWaterLevel).y + 10f;
    }

    public bool PointSubmerged(Vector2 pos) => water && (waterInverted ? pos.y > FloatWaterLevel(pos) : pos.y < FloatWaterLevel(pos));

    // ---- light: the darkness of the room's settings, the same at every point (light sources and shine are not rebuilt) ----

    public float Darkness(Vector2 pos) => roomSettings.Clouds;
    public float DarknessOfPoint(RoomCamera rCam, Vector2 pos) => Darkness(pos);
    public bool CompleteDarkness(Vector2 pos, float margin, float darknessLimit, bool checkForPlayers) => Darkness(pos) >= darknessLimit;
    public float WaterShinyness(Vector2 pos, float timeStacker) => 0f;
}
