// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RoomCamera
{
    /// <summary>The sprites a camera lends a drawable object; a graphics module makes its sprites and takes the camera's palette when the leaser is made and draws them on each update.</summary>
    public partial class SpriteLeaser
    {
        public IDrawable drawableObject;
        public FSprite[] sprites;
        public bool deleteMeNextFrame;

        public SpriteLeaser(IDrawable obj, RoomCamera rCam)
        {
            drawableObject = obj;
            if (obj is GraphicsModule module)
            {
                module.InitiateSprites(this, rCam);
                module.ApplyPalette(this, rCam, rCam.currentPalette);
            }
        }

        /// <summary>Takes every sprite out of its layer and marks the leaser for removal.</summary>
        public void CleanSpritesAndRemove()
        {
            deleteMeNextFrame = true;
            if (sprites == null) return;
            foreach (FSprite s in sprites)
                if (s != null) s.RemoveFromContainer();
        }

        public virtual void Update(float timeStacker, RoomCamera rCam, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SpriteLeaser self, float timeStacker, RoomCamera rCam, Vector2 camPos) =>
        {
            if (self.drawableObject is GraphicsModule module) module.DrawSprites(self, rCam, timeStacker, camPos);
        }, this, timeStacker, rCam, camPos);
    }
}
