// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>World facts a save keeps, such as how often the slugcat met Looks to the Moon.</summary>
public partial class MiscWorldSaveData
{
    public SLOrcacleState SLOracleState = new SLOrcacleState();
}
