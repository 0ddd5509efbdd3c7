// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class StowawayBug
    {
        /// <summary>Something the bug is swallowing: the chunk, its start distance and how far eating has got (over 1 = eaten).</summary>
        public partial class EatObject
        {
            public BodyChunk chunk;
            public float distance;
            public float progression;

            public EatObject(BodyChunk chunk, float distance)
            {
                this.chunk = chunk;
                this.distance = distance;
            }
        }
    }
}
