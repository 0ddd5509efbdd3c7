// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ClimbableVinesSystem
{
    /// <summary>A place on a vine: which vine, and how far along it (0 = first point, 1 = last).</summary>
    public partial class VinePosition
    {
        public int vine;
        public float floatPos;

        public VinePosition(int vine, float floatPos)
        {
            this.vine = vine;
            this.floatPos = floatPos;
        }
    }
}
