// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class PuffBall : Weapon
{
    /// <summary>How far a creature has eaten into it, 0..1.</summary>
    public float beingEaten;

    /// <summary>Bursts: the spore cloud is not made here; the puffball is gone.</summary>
    public void Explode()
    {
        Destroy();
    }
}
