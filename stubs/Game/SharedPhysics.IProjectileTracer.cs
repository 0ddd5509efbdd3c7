// Stand-in for the host game: only the members this plug-in uses; not the real game.
public static partial class SharedPhysics
{
    /// <summary>Decides what a traced projectile may hit (its members are not called here).</summary>
    public partial interface IProjectileTracer
    {
    }
}
