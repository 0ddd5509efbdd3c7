// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class YellowAI
{
    public partial class YellowPack
    {
        public partial class PackMember
        {
            public AbstractCreature lizard;
        }
    }
}
