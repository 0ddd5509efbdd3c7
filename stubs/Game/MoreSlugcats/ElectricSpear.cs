// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class ElectricSpear : Spear
    {
        public ElectricSpear(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

        /// <summary>A spark from the spear: drawing and sound only, nothing here.</summary>
        public void Zap()
        {
        }

        /// <summary>Shocks an object: its effect is not computed here.</summary>
        public void Electrocute(PhysicalObject otherObject)
        {
        }
    }
}
