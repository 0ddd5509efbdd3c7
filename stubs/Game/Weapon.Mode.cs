// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Weapon
{
    public partial class Mode : ExtEnum<Weapon.Mode>
    {
        public Mode(string value, bool register = false) : base(value, register) { }

        public static readonly Weapon.Mode Free = new Weapon.Mode("Free", true);
        public static readonly Weapon.Mode Thrown = new Weapon.Mode("Thrown", true);
        public static readonly Weapon.Mode StuckInCreature = new Weapon.Mode("StuckInCreature", true);
        public static readonly Weapon.Mode StuckInWall = new Weapon.Mode("StuckInWall", true);
        public static readonly Weapon.Mode Carried = new Weapon.Mode("Carried", true);
    }
}
