// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class FireEgg : Weapon
{
    /// <summary>Tossed away by a creature: it flies free.</summary>
    public void Tossed(Creature tossedBy)
    {
        ChangeMode(Weapon.Mode.Free);
    }
}
