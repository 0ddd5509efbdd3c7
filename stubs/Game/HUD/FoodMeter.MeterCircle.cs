// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    public partial class FoodMeter
    {
        /// <summary>One pip: an outer and an inner circle, with their radii [circle, current/last].</summary>
        public partial class MeterCircle
        {
            public FoodMeter meter;
            public int number;
            public HUDCircle[] circles;
            public float[,] rads = new float[2, 2];
            /// <summary>Whether the pip has popped in.</summary>
            public bool plopped;

            public MeterCircle(FoodMeter meter, int number)
            {
                this.meter = meter;
                this.number = number;
                circles = new HUDCircle[] { new HUDCircle(meter.hud, HUDCircle.SnapToGraphic.None), new HUDCircle(meter.hud, HUDCircle.SnapToGraphic.None) };
            }

            public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MeterCircle self) =>
            {
                foreach (HUDCircle c in self.circles) c.Update();
            }, this);
        }
    }
}
