// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
public partial class Scavenger : Creature
{
    public partial class CommunicationAnimation : ScavengerAnimation
    {
        public virtual Vector2 GestureArmPos() => default;
    }
}
