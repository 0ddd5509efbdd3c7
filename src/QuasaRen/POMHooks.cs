/*
 * Hooks the POM ManagedObjectType.MakeObject factory so that a placed object of type
 * ShelterBhvrManager makes nothing inside a temporary den room. Every other placed object, and
 * every other room, goes through the original factory.
 */
using System;
using System.Reflection;
using MonoMod.RuntimeDetour;
using On;
using RWCustom;
using UnityEngine;
using Noise;
using MoreSlugcats;
using BepInEx;
using System.Security.Permissions;
using Hailstorm;

using Debug = UnityEngine.Debug;
using static Room;
using static System.Net.Mime.MediaTypeNames;
using MonoMod.RuntimeDetour.HookGen;
using Pom;

namespace QuasaRen
{
    internal static class POMHooks
    {
        public static void setupPOMHooks()
        {
            try
            {
                // Binds the public instance MakeObject to the static wrapper below. If reflection
                // or hook setup throws, the error goes to both logs and the game runs without the
                // hook.
                Main.setupHook(typeof(Pom.Pom.ManagedObjectType).GetMethod("MakeObject", BindingFlags.Instance | BindingFlags.Public),
                    typeof(POMHooks).GetMethod(nameof(POMHooks.MakeObject), BindingFlags.Static | BindingFlags.Public));
            }
            catch (Exception ex)
            {
                Main.logger.LogInfo(ex);
                Main.CustomLog(ex);
            }
        }

        public static UpdatableAndDeletable MakeObject(Main.orig_POMMakeObject orig, Pom.Pom.ManagedObjectType self, PlacedObject placedObject, Room room)
        {
            if(placedObject.type.value == "ShelterBhvrManager" && room != null && room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom)
            {
                return null;
            }
            return orig(self, placedObject, room);
        }
    }
}
