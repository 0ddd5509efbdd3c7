// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class GraphicsModule : IDrawable
{
    public virtual void Update() { }
    /// <summary>Makes the module's sprites: the sprite layout of a kind is drawing and is not rebuilt, so a plain module has none.</summary>
    public virtual void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) { sLeaser.sprites = new FSprite[0]; }
    public virtual void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) { }
    public virtual void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) { }
    public virtual void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) { }
    public GraphicsModule(PhysicalObject ow, bool internalContainers)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (GraphicsModule self, PhysicalObject ow, bool internalContainers) => { self.owner = ow; }, this, ow, internalContainers);
    }

    /// <summary>The object this module draws.</summary>
    public PhysicalObject owner;
    /// <summary>The drawn body parts that move on their own (head, tail, ...).</summary>
    public BodyPart[] bodyParts;

    /// <summary>Draws another drawable inside this module's containers: nothing is drawn here.</summary>
    public virtual void AddObjectToInternalContainer(IDrawable obj, int container) { }
    /// <summary>Moves this module's sprites to the front: nothing is drawn here.</summary>
    public virtual void BringSpritesToFront() { }
    /// <summary>Puts the body parts back onto the owner: graphics are not simulated here.</summary>
    public virtual void Reset() { }
}
