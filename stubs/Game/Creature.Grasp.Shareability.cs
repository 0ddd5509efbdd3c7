// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Creature : PhysicalObject
{
    public partial class Grasp
    {
        public partial class Shareability : ExtEnum<Creature.Grasp.Shareability>
        {
            public Shareability(string value, bool register = false) : base(value, register) { }

            public static readonly Creature.Grasp.Shareability CanNotShare = new Creature.Grasp.Shareability("CanNotShare", true);
            public static readonly Creature.Grasp.Shareability NonExclusive = new Creature.Grasp.Shareability("NonExclusive", true);
            public static readonly Creature.Grasp.Shareability CanOnlyShareWithNonExclusive = new Creature.Grasp.Shareability("CanOnlyShareWithNonExclusive", true);
        }
    }
}
