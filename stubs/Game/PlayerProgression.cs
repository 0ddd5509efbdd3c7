// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class PlayerProgression
{
    public RainWorld rainWorld;
    public MiscProgressionData miscProgressionData;
    /// <summary>The story save kept on disk, as text: written when a cycle is won, read when a story session is made; empty for a new game.</summary>
    public string savedGame = "";

    public PlayerProgression(RainWorld rainWorld)
    {
        this.rainWorld = rainWorld;
        miscProgressionData = new MiscProgressionData(this);
    }

    public partial class MiscProgressionData
    {
        public PlayerProgression owner;
        public bool beaten_Gourmand;
        public bool beaten_Gourmand_Full;
        /// <summary>The character chosen to play story mode with.</summary>
        public SlugcatStats.Name currentlySelectedSinglePlayerSlugcat;

        public MiscProgressionData(PlayerProgression owner)
        {
            this.owner = owner;
        }
    }
}
