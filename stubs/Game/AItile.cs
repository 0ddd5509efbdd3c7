// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

/// <summary>What the AI map knows about one tile.</summary>
public partial class AItile
{
    public AItile.Accessibility acc;
    public bool narrowSpace;
    /// <summary>The tile a creature would fall to from here; y is -1 when there is none.</summary>
    public IntVector2 fallRiskTile;
    public int floorAltitude;
    public int smoothedFloorAltitude;

    public AItile(AItile.Accessibility acc)
    {
        this.acc = acc;
        fallRiskTile = new IntVector2(-1, -1);
    }
}
