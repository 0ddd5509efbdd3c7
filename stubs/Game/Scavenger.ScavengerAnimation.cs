// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger : Creature
{
    /// <summary>An animation a scavenger plays; it ages by one on each <see cref="Update"/>.</summary>
    public partial class ScavengerAnimation
    {
        public Scavenger scavenger;
        public ID id;
        public int age;

        public ScavengerAnimation(Scavenger scavenger, ID id)
        {
            this.scavenger = scavenger;
            this.id = id;
        }

        public virtual void Update() { age++; }
        /// <summary>Whether the animation goes on after this tick (plain: false, so it lasts the tick it was started in).</summary>
        public virtual bool Continue => false;
        public virtual bool Active => true;
    }
}
