// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RoomCamera
{
    public partial class SpriteLeaser
    {
        public virtual void Update(float timeStacker, RoomCamera rCam, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SpriteLeaser self, float timeStacker, RoomCamera rCam, Vector2 camPos) => { }, this, timeStacker, rCam, camPos);
    }
}
