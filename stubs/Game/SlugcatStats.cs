// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A slugcat's food needs. Every slugcat here holds 7 pips and sleeps on 4; a malnourished one must fill up.</summary>
public partial class SlugcatStats
{
    public Name name;
    public bool malnourished;
    public int maxFood = 7;
    public int foodToHibernate = 4;

    public SlugcatStats(Name slugcat, bool malnourished)
    {
        name = slugcat;
        this.malnourished = malnourished;
        if (malnourished) foodToHibernate = maxFood;
    }
}
