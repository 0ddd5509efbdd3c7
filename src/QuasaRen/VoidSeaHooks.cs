namespace QuasaRen;

/// <summary>
/// Void sea hooks. The scene works on the players' bodies, which are kept out of every room while
/// they parasitize, so it runs with each body placed in its host's room, as
/// GeneralStuff.SubRegionTrackerUpdate does for the subregion tracker.
/// </summary>
internal static class VoidSeaHooks
{
    public static void VoidSeaSceneUpdate(On.VoidSea.VoidSeaScene.orig_Update orig, VoidSea.VoidSeaScene self, bool eu)
    {
        Main.simulatePlayerInCtrlRoom(false);
        orig(self, eu);
        Main.simulatePlayerInCtrlRoom(true);
    }

    /// <summary>
    /// A player given the void sea treatment is marked as in void sea mode, which keeps the
    /// creature lock from putting it back into a new host (CreatureStuff Player_Update).
    /// </summary>
    public static void VoidSeaSceneVoidSeaTreatment(On.VoidSea.VoidSeaScene.orig_VoidSeaTreatment orig, VoidSea.VoidSeaScene self, Player player, float swimSpeed)
    {
        Main.simulatePlayerInCtrlRoom(false);
        orig(self, player, swimSpeed);
        Main.simulatePlayerInCtrlRoom(true);
        if (player != null)
        {
            player.vars().voidseamode = true;
        }
    }
}
