// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    /// <summary>The ring of circles round the karma symbol showing the rain timer.</summary>
    public partial class RainMeter : HudPart
    {
        public HUDCircle[] circles;
        public Vector2 pos;
        public Vector2 lastPos;
        public float fade;
        public float lastFade;
        /// <summary>Share of the cycle left, as last shown.</summary>
        public float fRain;
        public float plop;
        public float tickPulse;
        public int tickCounter;
        public int halfTimeBlink;
        public bool halfTimeShown;
        public int remainVisibleCounter;

        public RainMeter(HUD hud) : base(hud)
        {
            circles = new HUDCircle[30];
            for (int i = 0; i < circles.Length; i++) circles[i] = new HUDCircle(hud, HUDCircle.SnapToGraphic.Circle4);
        }

        /// <summary>The meter shows whenever the karma meter does.</summary>
        public bool Show => hud.karmaMeter != null;

        /// <summary>Follows the karma meter and the followed room's rain cycle.</summary>
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainMeter self) =>
        {
            self.lastPos = self.pos;
            self.lastFade = self.fade;
            if (self.hud.karmaMeter != null)
            {
                self.pos = self.hud.karmaMeter.pos;
                self.fade = self.hud.karmaMeter.fade;
            }
            if (self.remainVisibleCounter > 0) self.remainVisibleCounter--;
            Player player = self.hud.owner as Player;
            if (player != null && player.room != null && player.room.world != null && player.room.world.rainCycle != null)
                self.fRain = player.room.world.rainCycle.AmountLeft;
            foreach (HUDCircle c in self.circles) c.Update();
        }, this);
    }
}
