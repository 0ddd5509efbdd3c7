// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Makes a creature twitch for a while: the twitching is not computed here.</summary>
public partial class CreatureSpasmer : UpdatableAndDeletable
{
    public CreatureSpasmer(Creature crit, bool allowDead, int spasmTime)
    {
    }
}
