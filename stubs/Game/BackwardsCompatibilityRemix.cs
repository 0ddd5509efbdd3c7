// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

public partial class BackwardsCompatibilityRemix
{
    /// <summary>
    /// The room index a saved room reference names: a number is taken as the index itself (older
    /// saves), a name is looked up in the running game's world. Null when it names no room.
    /// </summary>
    public static int? ParseRoomIndex(string s)
    {
        if (int.TryParse(s, out int index)) return index;
        RainWorldGame game = Custom.rainWorld != null && Custom.rainWorld.processManager != null ? Custom.rainWorld.processManager.currentMainLoop as RainWorldGame : null;
        AbstractRoom room = game != null && game.world != null ? game.world.GetAbstractRoom(s) : null;
        return room != null ? room.index : (int?)null;
    }
}
