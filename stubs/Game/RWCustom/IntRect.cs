// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace RWCustom
{
    /// <summary>A rectangle of tiles, edges inclusive.</summary>
    public partial struct IntRect
    {
        public int left;
        public int bottom;
        public int right;
        public int top;

        public IntRect(int left, int bottom, int right, int top)
        {
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }
    }
}
