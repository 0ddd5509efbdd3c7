// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A creature state with health: 1 is unhurt, 0 or less is dead.</summary>
public partial class HealthState : CreatureState
{
    public float health = 1f;

    public HealthState(AbstractCreature creature) : base(creature) { }

    protected HealthState() : this(null) { }
}
