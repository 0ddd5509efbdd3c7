namespace QuasaRen;

/// <summary>
/// Threat music hooks. A parasitizing player's own body is kept out of every room, so the
/// game's threat checks would find no room for it; they run with the body placed in its host's
/// room, as GeneralStuff.SubRegionTrackerUpdate does for the subregion tracker.
/// </summary>
internal static class ThreatMusicStuff
{
    public static void ThreatTrackerUpdate(On.Music.PlayerThreatTracker.orig_Update orig, Music.PlayerThreatTracker self)
    {
        Main.simulatePlayerInCtrlRoom(false);
        orig(self);
        Main.simulatePlayerInCtrlRoom(true);
    }

    public static void ThreatDetermineUpdate(On.ThreatDetermination.orig_Update orig, ThreatDetermination self, RainWorldGame game)
    {
        Main.simulatePlayerInCtrlRoom(false);
        orig(self, game);
        Main.simulatePlayerInCtrlRoom(true);
    }
}
