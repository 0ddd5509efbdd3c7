// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// A camera: which room and camera position it shows, which creature it follows, its HUD, the
/// sprite layers (named containers) and the sprite leasers of the graphics modules in its room.
/// Each tick it draws a frame after the game's update (placing and colouring sprites; nothing is rendered).
/// </summary>
public partial class RoomCamera
{
    public RainWorldGame game;
    public int cameraNumber;
    public Room room;
    /// <summary>Bottom-left corner of the view, in room pixels.</summary>
    public Vector2 pos;
    /// <summary>Index into the room's camera positions.</summary>
    public int currentCameraPosition;
    /// <summary>Camera position asked for while a room change loads.</summary>
    public int loadingCameraPos;
    /// <summary>The camera position expected next in the room.</summary>
    public int mostLikelyNextCamPos;
    public AbstractCreature followAbstractCreature;
    public global::HUD.HUD hud;
    public Texture2D paletteTexture;
    public List<SpriteLeaser> spriteLeasers = new List<SpriteLeaser>();
    /// <summary>The shortcut markers of the room shown; made anew when the camera changes room.</summary>
    public ShortcutGraphics shortcutGraphics;
    readonly Dictionary<string, FContainer> containers = new Dictionary<string, FContainer>();
    /// <summary>The colours of the loaded palette, given to each graphics module when its leaser is made.</summary>
    RoomPalette currentPalette;

    public RoomCamera(RainWorldGame game, int cameraNumber)
    {
        this.game = game;
        this.cameraNumber = cameraNumber;
        paletteTexture = new Texture2D(32, 16);
        shortcutGraphics = new ShortcutGraphics(this, null);
    }

    /// <summary>The sprite layer of this name ("Background", "Midground", "Items", "HUD", ...).</summary>
    public FContainer ReturnFContainer(string layerName)
    {
        if (!containers.TryGetValue(layerName, out FContainer c))
        {
            c = new FContainer();
            containers[layerName] = c;
        }
        return c;
    }

    /// <summary>Moves every sprite of the object to another layer.</summary>
    public void MoveObjectToContainer(IDrawable obj, FContainer container)
    {
        foreach (SpriteLeaser s in spriteLeasers)
        {
            if (s.drawableObject != obj || s.sprites == null) continue;
            foreach (FSprite sprite in s.sprites)
                if (sprite != null) container.AddChild(sprite);
        }
    }

    /// <summary>Makes the single-player HUD for its owner (the player this camera follows).</summary>
    public void FireUpSinglePlayerHUD(IOwnAHUD owner)
    {
        hud = new global::HUD.HUD(new FContainer[] { ReturnFContainer("HUD"), ReturnFContainer("HUD2") }, game.rainWorld, owner);
        hud.InitSinglePlayerHud(this);
    }

    /// <summary>Shows a room at one of its camera positions.</summary>
    public void MoveCamera(Room newRoom, int camPos)
    {
        if (newRoom != room) ChangeRoom(newRoom, camPos);
        else MoveCamera(camPos);
    }

    /// <summary>Shows another camera position of the current room.</summary>
    public void MoveCamera(int camPos)
    {
        currentCameraPosition = camPos;
        if (room != null && camPos >= 0 && camPos < room.cameraPositions.Length) pos = room.cameraPositions[camPos];
    }

    /// <summary>Shows another room (or the same one again): its shortcut markers are made, and the palette of its settings is loaded into the palette texture and applied.</summary>
    public virtual void ChangeRoom(Room newRoom, int cameraPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self, Room newRoom, int cameraPosition) =>
    {
        self.room = newRoom;
        self.loadingCameraPos = cameraPosition;
        self.MoveCamera(cameraPosition);
        if (newRoom == null) return;
        self.shortcutGraphics.room = newRoom;
        self.shortcutGraphics.GenerateSprites();
        self.LoadPalette(newRoom.roomSettings.Palette);
        self.ApplyPalette();
    }, this, newRoom, cameraPosition);

    /// <summary>
    /// Fills the palette texture with palette number pal. The game's palette pictures are not here,
    /// so each number stands for plain colours of its own: a gradient over the texture, tinted by the number.
    /// </summary>
    void LoadPalette(int pal)
    {
        for (int x = 0; x < paletteTexture.width; x++)
            for (int y = 0; y < paletteTexture.height; y++)
                paletteTexture.SetPixel(x, y, Color.HSVToRGB(pal * 0.137f % 1f, 0.2f + 0.5f * y / paletteTexture.height, 0.2f + 0.7f * x / paletteTexture.width));
        paletteTexture.Apply(false);
        currentPalette = new RoomPalette { blackColor = paletteTexture.GetPixel(0, 0), fogColor = paletteTexture.GetPixel(paletteTexture.width - 1, paletteTexture.height - 1) };
    }

    /// <summary>Follows another creature; the camera moves to its room when that room is realized.</summary>
    public virtual void ChangeCameraToPlayer(AbstractCreature cameraTarget) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self, AbstractCreature cameraTarget) =>
    {
        self.followAbstractCreature = cameraTarget;
        AbstractRoom target = cameraTarget != null ? cameraTarget.Room : null;
        if (target != null && target.realizedRoom != null && target.realizedRoom != self.room)
            self.MoveCamera(target.realizedRoom, 0);
    }, this, cameraTarget);

    /// <summary>Finishes a camera position change (redrawing only).</summary>
    public virtual void ApplyPositionChange() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera self) => { }, this);

    /// <summary>Re-colours the room's graphics modules with the loaded palette (drawing the room itself is not rebuilt).</summary>
    public void ApplyPalette()
    {
        foreach (SpriteLeaser s in spriteLeasers)
            if (s.drawableObject is GraphicsModule module) module.ApplyPalette(s, this, currentPalette);
    }

    /// <summary>One tick of the camera: its HUD is updated, then a frame is drawn (following is not rebuilt).</summary>
    public void Update()
    {
        if (hud != null) hud.Update();
        DrawFrame(1f);
    }

    /// <summary>
    /// One frame: a sprite leaser is made for each graphics module that appears in the room and
    /// dropped when its object leaves; each leaser draws its object, then the shortcut markers and
    /// each HUD part draw.
    /// Drawables other than graphics modules (effects, items) are not drawn here.
    /// </summary>
    void DrawFrame(float timeStacker)
    {
        if (room != null)
            foreach (List<PhysicalObject> layer in room.physicalObjects)
                foreach (PhysicalObject obj in layer.ToArray())
                    if (obj.graphicsModule != null && obj.room == room && !spriteLeasers.Exists(s => s.drawableObject == obj.graphicsModule))
                        spriteLeasers.Add(new SpriteLeaser(obj.graphicsModule, this));
        foreach (SpriteLeaser s in spriteLeasers.ToArray())
        {
            if (s.drawableObject is GraphicsModule module && (module.owner == null || module.owner.room != room || module.owner.graphicsModule != module || module.owner.slatedForDeletetion))
                s.CleanSpritesAndRemove();
            if (s.deleteMeNextFrame) spriteLeasers.Remove(s);
            else s.Update(timeStacker, this, pos);
        }
        if (shortcutGraphics.room != null) shortcutGraphics.Draw(timeStacker, pos);
        if (hud != null)
            foreach (global::HUD.HudPart part in hud.parts.ToArray())
                part.Draw(timeStacker);
    }
}
