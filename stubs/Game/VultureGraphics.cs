// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class VultureGraphics : GraphicsModule
{
    public Vulture vulture => owner as Vulture;

    // Plain sprite layout (a kind's layout is not rebuilt): one sprite per index the plug-in reads.
    // Kings and Miros vultures have the mask arrow among their own sprites; a plain vulture's arrow
    // is the first sprite after its own. They come from the owner, so they hold while the module is
    // being made.
    public int TotalSprites => IsKing || IsMiros ? 3 : 2;
    public int HeadSprite => 0;
    public int MaskSprite => 1;
    public int MaskArrowSprite => 2;

    public int headGraphic;
    public bool shadowMode;
    public bool spritesInShadowMode;
    public float darkness;
    public RoomPalette palette;
    public HSLColor ColorA;
    public HSLColor ColorB;

    public bool IsKing => vulture != null && vulture.IsKing;
    public bool IsMiros => vulture != null && vulture.IsMiros;

    public VultureGraphics(Vulture ow) : base(ow, false) { }

    /// <summary>Colour effect of the drawing: not simulated.</summary>
    public void MakeColorWave(int delay) { }

    public virtual void ExitShadowMode(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, bool changeContainer) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, bool changeContainer) => { self.spritesInShadowMode = false; }, this, sLeaser, rCam, changeContainer);
    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos) => base.DrawSprites(sLeaser, rCam, timeStacker, camPos), this, sLeaser, rCam, timeStacker, camPos);
    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => self.PlainInitiateSprites(sLeaser), this, sLeaser, rCam);
    public override void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => self.PlainApplyPalette(sLeaser, rCam, palette), this, sLeaser, rCam, palette);

    /// <summary>Makes one plain sprite per index of the layout.</summary>
    void PlainInitiateSprites(RoomCamera.SpriteLeaser sLeaser)
    {
        sLeaser.sprites = new FSprite[TotalSprites];
        for (int i = 0; i < sLeaser.sprites.Length; i++)
            sLeaser.sprites[i] = new FSprite("Futile_White");
    }

    /// <summary>Keeps the palette; out of shadow mode the sprites take the palette's colours.</summary>
    void PlainApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
    {
        this.palette = palette;
        if (!shadowMode) ExitShadowMode(sLeaser, rCam, false);
    }
}
