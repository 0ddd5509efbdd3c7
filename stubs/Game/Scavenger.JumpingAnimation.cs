// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger
{
    public partial class JumpingAnimation : ScavengerAnimation
    {
        public JumpingAnimation(Scavenger scavenger) : base(scavenger, DLCSharedEnums.ScavengerAnimationID.Jumping) { }
    }
}
