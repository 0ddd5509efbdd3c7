// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class VultureGraphics : GraphicsModule
{
    public Vulture vulture;

    // Sprite layout: indexes into the sprite leaser's sprites.
    public int TotalSprites;
    public int HeadSprite;
    public int MaskSprite;
    public int MaskArrowSprite;

    public int headGraphic;
    public bool shadowMode;
    public bool spritesInShadowMode;
    public float darkness;
    public RoomPalette palette;
    public HSLColor ColorA;
    public HSLColor ColorB;

    public bool IsKing => vulture != null && vulture.IsKing;
    public bool IsMiros => vulture != null && vulture.IsMiros;

    public VultureGraphics(Vulture ow) : base(ow, false)
    {
        vulture = ow;
    }

    /// <summary>Colour effect of the drawing: not simulated.</summary>
    public void MakeColorWave(int delay) { }

    public virtual void ExitShadowMode(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, bool changeContainer) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, bool changeContainer) => { }, this, sLeaser, rCam, changeContainer);
    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos) => base.DrawSprites(sLeaser, rCam, timeStacker, camPos), this, sLeaser, rCam, timeStacker, camPos);
    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => base.InitiateSprites(sLeaser, rCam), this, sLeaser, rCam);
    public override void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => base.ApplyPalette(sLeaser, rCam, palette), this, sLeaser, rCam, palette);
}
