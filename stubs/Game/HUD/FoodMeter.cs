// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using UnityEngine;

namespace HUD
{
    /// <summary>The food pips: one circle per pip, the survival (hibernation) limit, and how visible.</summary>
    public partial class FoodMeter : HudPart
    {
        /// <summary>Pips needed to hibernate.</summary>
        public int survivalLimit;
        public Vector2 pos;
        public float fade;
        public int visibleCounter;
        /// <summary>Ticks counted while the meter is updated.</summary>
        public int timeCounter;
        /// <summary>The owner's food when last updated.</summary>
        public int lastFood;
        public List<MeterCircle> circles = new List<MeterCircle>();

        public FoodMeter(HUD hud, int maxFood, int survivalLimit) : base(hud)
        {
            this.survivalLimit = survivalLimit;
            for (int i = 0; i < maxFood; i++) circles.Add(new MeterCircle(this, i));
        }

        public int ShowSurvivalLimit => survivalLimit;

        /// <summary>The "no" shake when food is refused is drawing only; the meter shows for a while.</summary>
        public void RefuseFood()
        {
            visibleCounter = System.Math.Max(visibleCounter, 40);
        }

        /// <summary>The meter shows for a while when the owner's food changes, and while the owner holds Map.</summary>
        public override void Update()
        {
            timeCounter++;
            if (hud.owner is Player p)
            {
                if (p.CurrentFood != lastFood || p.mapInput.mp) visibleCounter = System.Math.Max(visibleCounter, 80);
                lastFood = p.CurrentFood;
            }
            if (visibleCounter > 0) visibleCounter--;
            foreach (MeterCircle c in circles) c.Update();
        }
    }
}
