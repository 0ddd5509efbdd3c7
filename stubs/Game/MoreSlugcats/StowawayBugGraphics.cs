// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class StowawayBugGraphics : GraphicsModule
    {
        /// <summary>Bite animation in progress (over 0 while biting).</summary>
        public float biting;
        public float digestPrey;

        public StowawayBugGraphics(PhysicalObject ow) : base(ow, false) { }

        // The bite animation of the real game is not rebuilt here: no bite starts.
        public bool Bite() => false;
    }
}
