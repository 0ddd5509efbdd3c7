/*
 * Installs a replacement for the camera-scroll mod's static AddFadeTransition through
 * Main.setupHook, and logs any setup exception to both loggers instead of rethrowing it. The
 * replacement always calls through when the room has no fade palette.
 */
using System;
using System.Reflection;
using SBCameraScroll;
using UnityEngine;

namespace QuasaRen;

internal static class CamScrollHooks
{
    public static void setupCamScrollHooks()
    {
        try
        {
            Main.setupHook(typeof(RoomCameraMod).GetMethod("AddFadeTransition", BindingFlags.Static | BindingFlags.Public), typeof(CamScrollHooks).GetMethod("AddFadeTransition", BindingFlags.Static | BindingFlags.Public));
        } catch (Exception e)
        {
            Main.logger.LogInfo(e);
            Main.CustomLog(e);
        }
    }

    public static void AddFadeTransition(Main.orig_camScrollAddFadeTransition orig, RoomCamera room_camera)
    {
        if(room_camera.room.roomSettings.fadePalette == null)
        {
            orig.Invoke(room_camera);
            return;
        }
        // With a fade palette, the original runs only when the current camera position is a valid
        // index into fades.
        if (room_camera.currentCameraPosition >= room_camera.room.roomSettings.fadePalette.fades.Length || room_camera.currentCameraPosition < 0)
            return;
        orig.Invoke(room_camera);
    }
}
