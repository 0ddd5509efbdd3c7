// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class VultureMask
{
    /// <summary>A vulture mask while abstract: its colour seed, king look and sprite override.</summary>
    public partial class AbstractVultureMask : AbstractPhysicalObject
    {
        public int colorSeed;
        public bool king;
        public bool scavKing;
        public string spriteOverride;

        public AbstractVultureMask(World world, PhysicalObject realizedObject, WorldCoordinate pos, EntityID ID, int colorSeed, bool king, bool scavKing = false, string spriteOverride = "") : base(world, AbstractPhysicalObject.AbstractObjectType.VultureMask, realizedObject, pos, ID)
        {
            this.colorSeed = colorSeed;
            this.king = king;
            this.scavKing = scavKing;
            this.spriteOverride = spriteOverride;
        }

        public override void Realize()
        {
            if (realizedObject == null)
            {
                realizedObject = new VultureMask(this, world);
            }
        }
    }
}
