// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    public partial class HUD
    {
        public virtual void InitSinglePlayerHud(RoomCamera cam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (HUD self, RoomCamera cam) => { }, this, cam);
        public virtual void InitMultiplayerHud(ArenaGameSession session) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (HUD self, ArenaGameSession session) => { }, this, session);
    }
}
