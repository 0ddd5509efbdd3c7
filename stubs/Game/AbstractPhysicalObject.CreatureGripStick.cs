// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractPhysicalObject
{
    /// <summary>The abstract side of a creature's grasp: A is the grabber, B the grabbed object.</summary>
    public partial class CreatureGripStick : AbstractPhysicalObject.AbstractObjectStick
    {
        public int grasp;
        public bool carry;

        public CreatureGripStick(AbstractCreature creature, AbstractPhysicalObject carried, int grasp, bool carry) : base(creature, carried)
        {
            this.grasp = grasp;
            this.carry = carry;
        }
    }
}
