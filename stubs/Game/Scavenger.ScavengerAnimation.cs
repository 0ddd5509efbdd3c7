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
        /// <summary>Whether the animation goes on after this tick: it does until it is stopped (replaced or dropped).</summary>
        public virtual bool Continue => true;
        public virtual bool Active => true;
    }
}
