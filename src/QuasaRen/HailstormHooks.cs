/*
 * Hooks the Hailstorm ColdLizard spit check so that lizards under parasite control never decide to
 * spit, while every other lizard keeps the result of the original method.
 */
using System;
using System.Reflection;
using Hailstorm;
using UnityEngine;

namespace QuasaRen
{
    internal static class HailstormHooks
    {
        public static void setupHailstormHooks()
        {
            // Any exception thrown while finding or installing the hook is logged to both logs and
            // then swallowed, so setup returns normally.
            try
            {
                MethodInfo hailstormWantsToSpit = typeof(global::Hailstorm.ColdLizard).GetMethod("WantsToSpit", BindingFlags.Public | BindingFlags.Instance);
                Debug.Log(hailstormWantsToSpit);
                // The replacement is looked up by its name string, so the method below must keep
                // exactly this name and stay public static.
                Main.setupHook(hailstormWantsToSpit, typeof(HailstormHooks).GetMethod("HailstormWantsToSpit", BindingFlags.Public | BindingFlags.Static));
            }
            catch (Exception e)
            {
                Main.logger.LogInfo(e);
                Main.CustomLog(e);
            }
        }
        public static bool HailstormWantsToSpit(Main.orig_HailStormWantsToSpit orig, global::Hailstorm.ColdLizard liz, Tracker.CreatureRepresentation mostAttractivePrey)
        {
            // For a parasite-controlled lizard the result is false and orig is never called, so
            // the original spit logic is skipped entirely.
            if (Main.isParasiteControlled(liz))
            {
                return false;
            }
            return orig(liz, mostAttractivePrey);
        }
    }
}
