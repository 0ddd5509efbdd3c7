/*
 * Wraps the line-of-sight controller's LateUpdate so that the simulated player in the control room
 * and in creature shortcuts is switched off while the original update runs, then switched back on.
 */
using MoreSlugcats;
using System;
using System.Reflection;
using UnityEngine;

namespace QuasaRen
{
    internal static class LineOfSightHooks
    {
        public static void setupLOSHooks()
        {
            try
            {
                // Both methods are found by name and binding flags, so the wrapper below must stay
                // public static and named LateUpdate.
                Main.setupHook(typeof(LineOfSight.LOSController).GetMethod("LateUpdate", BindingFlags.Public | BindingFlags.Instance),
                    typeof(LineOfSightHooks).GetMethod("LateUpdate", BindingFlags.Static | BindingFlags.Public));
            }
            catch (Exception e)
            {
                Main.logger.LogInfo(e);
                Main.CustomLog(e);
            }
        }
        public static void LateUpdate(Main.orig_LOSControllerUpdate orig, LineOfSight.LOSController self)
        {
            // The switch-off order mirrors the switch-on order after orig, and both simulations
            // end up enabled after every update.
            Main.simulatePlayerInCtrlRoom(false);
            Main.simulatePlayerInCreaturesShortcut(false);
            orig(self);
            Main.simulatePlayerInCtrlRoom(true);
            Main.simulatePlayerInCreaturesShortcut(true);
        }


    }
}
