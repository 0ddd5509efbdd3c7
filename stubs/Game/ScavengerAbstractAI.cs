// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A scavenger's off-screen AI: its squad and its long-term travel.</summary>
public partial class ScavengerAbstractAI : AbstractCreatureAI
{
    public ScavengerSquad squad;
    public WorldCoordinate longTermMigration;
    public int controlledMigrateTime;

    public ScavengerAbstractAI(World world, AbstractCreature parent) : base(world, parent) { }

    // What the real game works out from personality and the world: neutral values here.
    public float Shyness => 0f;
    public bool GhostOutOfCurrentRoom => false;
    public void ControlledLongTermDestination() { }
}
