// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Spear : Weapon
{
    /// <summary>The object the spear is stuck in; null when it is not stuck in one.</summary>
    public PhysicalObject stuckInObject;
    public int stuckInChunkIndex;
    public bool alwaysStickInWalls;

    public Spear(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

    protected Spear() : this(null, null) { }

    public BodyChunk stuckInChunk => stuckInObject == null ? null : stuckInObject.bodyChunks[stuckInChunkIndex];

    /// <summary>A spear that is no longer stuck lets go of what it was stuck in.</summary>
    public override void ChangeMode(Weapon.Mode newMode)
    {
        if (newMode != Weapon.Mode.StuckInCreature)
        {
            stuckInObject = null;
        }
        base.ChangeMode(newMode);
    }
}
