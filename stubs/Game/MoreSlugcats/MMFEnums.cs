// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public static partial class MMFEnums
    {
        public static partial class MMFSoundID
        {
            public static readonly SoundID Tick = new SoundID("Tick", true);
            public static readonly SoundID Tock = new SoundID("Tock", true);
        }
    }
}
