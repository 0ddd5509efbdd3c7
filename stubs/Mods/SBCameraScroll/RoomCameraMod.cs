// Stand-in for SBCameraScroll: only the members this plug-in uses; not the real SBCameraScroll.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

namespace SBCameraScroll
{
    /// <summary>SBCameraScroll's additions to the room camera.</summary>
    public static partial class RoomCameraMod
    {
        /// <summary>Starts the palette fade for the camera's current position (plain: nothing; drawing is not rebuilt). Reached through the hook registry.</summary>
        public static void AddFadeTransition(RoomCamera room_camera) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomCamera room_camera) => { }, room_camera);
    }
}
