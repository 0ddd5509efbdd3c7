// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PlayerGraphics : GraphicsModule
{
    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => base.InitiateSprites(sLeaser, rCam), this, sLeaser, rCam);
    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => base.DrawSprites(sLeaser, rCam, timeStacker, camPos), this, sLeaser, rCam, timeStacker, camPos);
    public override void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) => base.AddToContainer(sLeaser, rCam, newContatiner), this, sLeaser, rCam, newContatiner);

    public PlayerGraphics(PhysicalObject ow) : base(ow, false) { head = new GenericBodyPart(); }

    public Player player => owner as Player;
    public GenericBodyPart head;
    public int blink;

    /// <summary>Name of the face sprite to draw; sprite choice is drawing, not rebuilt here.</summary>
    public virtual string DefaultFaceSprite(float eyeScale, int imgIndex) => "Face";
}
