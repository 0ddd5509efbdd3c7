using BepInEx;
using RWCustom;
using System;
using Menu.Remix.MixedUI;
using UnityEngine;
using MonoMod.RuntimeDetour;
using System.Runtime.CompilerServices;
using Random = UnityEngine.Random;
using Noise;
using MoreSlugcats;
using Debug = UnityEngine.Debug;
using HUD;
using System.Linq;
using System.Security.Permissions;
using System.Security;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using Pom;
using BepInEx.Logging;
using static QuasaRen.Extras;

namespace QuasaRen
{
    [BepInPlugin(MOD_ID, "Parasitic Slugcat", "0.1.0")]
    public partial class Main : BaseUnityPlugin
    {
        private const string MOD_ID = "prisator.parasitescug";
        // true if the game is NOT simply a safari session in story mode (can be an arena safari session, though)
        public static bool storysession =>
            game != null && game.IsStorySession && !game.rainWorld.safariMode;
        // true if the game is an arena session
        public static bool arenasession =>
            game != null && game.IsArenaSession;
        public static bool IsTrueGameOver = false;
        // if false, scug only gains control after waking up from dying (parasitismCtrlToggle must be true for variable with general use to be false)
        public static bool controlondeath { get { return config.controlOnConsumption.Value; } }

        // returns the first player (monk) in this list that is alive, not dead, and not parasitizing
        public static AbstractCreature FirstAliveNonParasitizedPlayer
        {
            get
            {
                // Without co-op only the first player is considered, and its state is not checked
                // at all.
                if (ModManager.CoopAvailable)
                {
                    AbstractCreature found = null;
                    for (int i = 0; i < game.Players.Count; i++)
                    {
                        if (game.Players[i] != null)
                        {
                            found = game.Players[i];
                            // The cast assumes every player's state is a PlayerState; permaDead is
                            // checked in addition to dead.
                            if (!found.state.dead && (found.state as PlayerState).permaDead == false && !isParasitizing(found))
                            {
                                return found;
                            }
                        }
                    }
                    // If no listed player qualifies, this returns the last non-null player seen,
                    // not null, so callers can still get a dead or parasitizing player.
                    return found;
                }
                else if (game.Players.Count > 0)
                {
                    return game.Players[0];
                }
                return null;
            }
        }
        
        // returns the first creature in this list that is both living and in a shelter, and not parasitizing
        public static AbstractCreature FirstPlayerInShelter
        {
            get
            {
                if (ModManager.CoopAvailable)
                {
                    AbstractCreature found = null;
                    for (int i = 0; i < game.Players.Count; i++)
                    {
                        if (game.Players[i] != null)
                        {
                            found = game.Players[i];
                            // Room is read without a null check, so every non-null player needs an
                            // abstract room here.
                            if (found.Room.shelter && !isParasitizing(found))
                            {
                                return found;
                            }
                        }
                    }
                    // Same fallback as above: with no sheltered, non-parasitizing player this
                    // returns the last non-null entry, which may be outside a shelter.
                    return found;
                }
                else if (game.Players.Count > 0)
                {
                    return game.Players[0];
                }
                return null;
            }
        }
        
        public static ConfigStuff config;

        // True if all of these are also true:
        // visual deprivation is "unlocked" by the moon's demands
        // a scug is active and parasitizing another creature
        // the config to disable deprivation isn't on
        // the scug itself has deprivation from a certain source
        // ^ either by Total Blindness or using movement-based vision
        public static bool canApplyBlindness { get {return
            !config.noBlindness2.Value &&
            game != null && game.Players != null && game.Players.Count == 1 &&
            isParasitizing(game.Players[0]) &&
            game.Players[0].vars().ctrledreal != null && (
            game.Players[0].vars().ctrledreal.IsCompletelyBlind() ||
            game.Players[0].vars().ctrledreal.MovementBasedVision()
            ); } }

        // True if scug is PARASITIZING a player, AND they HAVE movement-based vision
        public static bool movementBasedVision { get {return
            isParasitizing(game.Players[0]) &&
            game.Players[0].vars().ctrledreal != null && 
            game.Players[0].vars().ctrledreal.MovementBasedVision(); } }

        public static MonoMod.RuntimeDetour.Hook[] modHooks;

        public void OnEnable()
        {
            try {
                config = new ConfigStuff(this);
            } catch (SystemException e) {
                CustomLogException(e);
            }
            logger = Logger;
            // Add hooks
            On.RainWorld.OnModsInit += Extras.WrapInit(LoadResources);
            // Both handlers run on OnModsInit in the order added, so resources are loaded before
            // OnModInit runs.
            On.RainWorld.OnModsInit += OnModInit;
            On.RainWorld.PostModsInit += PostModInit;
            
        }
        
        public void OnDisable()
        {
            // Remove hooks
            On.RainWorld.OnModsInit -= Extras.WrapInit(LoadResources);
            On.RainWorld.OnModsInit -= OnModInit;
            On.RainWorld.PostModsInit -= PostModInit;
            
            // Hooks applied outside these three events are removed here, so they do not outlive
            // the plugin.
            UnApplyHooks();
        }

        public static ManualLogSource logger;
        public static CreatureTemplate.Type[] unrevivable;
        public static SlugcatStats.Name parasitename;
        
        public static PlayerHudStuff FirstPlayerToVisualizeSounds
        {
            get
            {
                // Returns the first HUD that can visualize sounds, or null when none can or the
                // list is empty.
                foreach (var hud in hudstuff) if (hud.canVisualizeSounds) return hud;
                return null;
            }
        }
    }
}
