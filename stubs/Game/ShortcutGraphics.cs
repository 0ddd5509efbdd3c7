// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>The shortcut markers and pipe sprites of a room as one camera shows it. Nothing is drawn.</summary>
public partial class ShortcutGraphics
{
    public Room room;
    public RoomCamera camera;
    /// <summary>Entrance marker sprites, [shortcut, layer]; empty until made.</summary>
    public FSprite[,] entranceSprites = new FSprite[0, 2];
    /// <summary>Where each shortcut's entrance marker sits.</summary>
    public Vector2[] entranceSpriteLocations = new Vector2[0];
    /// <summary>Pipe sprites by tile key.</summary>
    public Dictionary<int, FSprite> sprites = new Dictionary<int, FSprite>();

    public ShortcutGraphics(RoomCamera camera, Room room)
    {
        this.camera = camera;
        this.room = room;
    }

    /// <summary>Depth layer of the terrain at a tile (0 = front); layers are not drawn, so 0.</summary>
    public int DisplayLayer(int x, int y) => 0;

    /// <summary>Makes room for one entrance marker per shortcut of the room.</summary>
    public virtual void GenerateSprites() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self) =>
    {
        int n = self.room != null ? self.room.shortcuts.Length : 0;
        self.entranceSprites = new FSprite[n, 2];
        self.entranceSpriteLocations = new Vector2[n];
    }, this);

    public virtual void Draw(float timeStacker, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self, float timeStacker, Vector2 camPos) => { }, this, timeStacker, camPos);
    public virtual Color ShortCutColor(Creature crit, IntVector2 pos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self, Creature crit, IntVector2 pos) => default(Color), this, crit, pos);
}
