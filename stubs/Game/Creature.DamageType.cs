// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Creature : PhysicalObject
{
    public partial class DamageType : ExtEnum<Creature.DamageType>
    {
        public DamageType(string value, bool register = false) : base(value, register) { }

        public static readonly Creature.DamageType Blunt = new Creature.DamageType("Blunt", true);
        public static readonly Creature.DamageType Stab = new Creature.DamageType("Stab", true);
        public static readonly Creature.DamageType Bite = new Creature.DamageType("Bite", true);
    }
}
