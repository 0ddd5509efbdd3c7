// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger
{
    public partial class AttentiveAnimation : ScavengerAnimation
    {
        /// <summary>Whether the scavenger stands still for it.</summary>
        public bool stop;

        public AttentiveAnimation(Scavenger scavenger, ID id, bool stop) : base(scavenger, id)
        {
            this.stop = stop;
        }
    }
}
