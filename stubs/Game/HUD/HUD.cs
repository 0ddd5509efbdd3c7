// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    /// <summary>
    /// The heads-up display of a camera: its parts (updated each tick, then drawn in the camera's
    /// frame) and the general meters a single-player HUD has.
    /// </summary>
    public partial class HUD
    {
        public IOwnAHUD owner;
        public RainWorld rainWorld;
        /// <summary>Sprite layers: [0] back, [1] front.</summary>
        public FContainer[] fContainers;
        public List<HudPart> parts = new List<HudPart>();
        public KarmaMeter karmaMeter;
        public FoodMeter foodMeter;
        public RainMeter rainMeter;
        public Map map;
        public TextPrompt textPrompt;
        public DialogBox dialogBox;
        /// <summary>Keeps karma, food and rain meters shown.</summary>
        public bool showKarmaFoodRain;
        /// <summary>Hides the general meters.</summary>
        public bool HideGeneralHud;

        public HUD(FContainer[] fContainers, RainWorld rainWorld, IOwnAHUD owner)
        {
            this.fContainers = fContainers;
            this.rainWorld = rainWorld;
            this.owner = owner;
        }

        public void AddPart(HudPart part)
        {
            if (part != null && !parts.Contains(part)) parts.Add(part);
        }

        /// <summary>Makes the dialog box (iterators' speech) and adds it.</summary>
        public DialogBox InitDialogBox()
        {
            dialogBox = new DialogBox(this);
            AddPart(dialogBox);
            return dialogBox;
        }

        /// <summary>Updates every part; parts slated for deletion are dropped.</summary>
        public void Update()
        {
            foreach (HudPart part in parts.ToArray())
            {
                if (part.slatedForDeletion) { parts.Remove(part); continue; }
                part.Update();
            }
        }

        /// <summary>The single-player HUD: text prompt, karma, food and rain meters, the map, and with More Slugcats the cold meter.</summary>
        public virtual void InitSinglePlayerHud(RoomCamera cam) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (HUD self, RoomCamera cam) =>
        {
            self.AddPart(self.textPrompt = new TextPrompt(self));
            self.AddPart(self.karmaMeter = new KarmaMeter(self));
            SlugcatStats stats = cam != null && cam.game != null && cam.game.session != null ? cam.game.session.characterStats : null;
            self.AddPart(self.foodMeter = new FoodMeter(self, stats != null ? stats.maxFood : 0, stats != null ? stats.foodToHibernate : 0));
            self.AddPart(self.rainMeter = new RainMeter(self));
            self.AddPart(self.map = new Map(self, cam != null && cam.game != null && cam.game.world != null ? cam.game.world.name : ""));
            if (ModManager.MSC) self.AddPart(new MoreSlugcats.HypothermiaMeter(self));
        }, this, cam);

        /// <summary>The arena HUD: a text prompt.</summary>
        public virtual void InitMultiplayerHud(ArenaGameSession session) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (HUD self, ArenaGameSession session) =>
        {
            self.AddPart(self.textPrompt = new TextPrompt(self));
        }, this, session);
    }
}
