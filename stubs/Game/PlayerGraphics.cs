// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PlayerGraphics : GraphicsModule
{
    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => self.PlainInitiateSprites(sLeaser, rCam), this, sLeaser, rCam);
    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => base.DrawSprites(sLeaser, rCam, timeStacker, camPos), this, sLeaser, rCam, timeStacker, camPos);
    public override void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) => self.PlainAddToContainer(sLeaser, rCam, newContatiner), this, sLeaser, rCam, newContatiner);

    public PlayerGraphics(PhysicalObject ow) : base(ow, false) { head = new GenericBodyPart(); }

    public Player player => owner as Player;
    public GenericBodyPart head;
    public int blink;

    /// <summary>Name of the face element at that frame: "FaceA" (eyes open) or "FaceB" (blinking), "P" in front for a pup.</summary>
    public virtual string DefaultFaceSprite(float eyeScale, int imgIndex) => (player != null && player.isSlugpup ? "P" : "") + "Face" + (blink > 0 ? "B" : "A") + imgIndex;

    /// <summary>
    /// Makes the slugcat's sprites: sprite 3 is the head and sprite 9 the face, at their first
    /// frames (drawing picks later frames; that is not rebuilt). They are put into their layer.
    /// </summary>
    void PlainInitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        sLeaser.sprites = new FSprite[10];
        for (int i = 0; i < sLeaser.sprites.Length; i++)
            sLeaser.sprites[i] = new FSprite(i == 3 ? "HeadA0" : i == 9 ? "FaceA0" : "Futile_White");
        AddToContainer(sLeaser, rCam, null);
    }

    /// <summary>Puts every sprite into the given container, or into the midground layer.</summary>
    void PlainAddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner)
    {
        FContainer container = newContatiner ?? rCam.ReturnFContainer("Midground");
        foreach (FSprite sprite in sLeaser.sprites)
            container.AddChild(sprite);
    }
}
