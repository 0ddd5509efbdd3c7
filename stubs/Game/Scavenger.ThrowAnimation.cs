// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger
{
    /// <summary>The throw itself; lasts the tick it is started in.</summary>
    public partial class ThrowAnimation : ScavengerAnimation
    {
        public PhysicalObject thrownObject;
        public float flip;

        public ThrowAnimation(Scavenger scavenger, PhysicalObject thrownObject, float flip) : base(scavenger, ID.Throw)
        {
            this.thrownObject = thrownObject;
            this.flip = flip;
        }

        public override bool Continue => false;
    }
}
