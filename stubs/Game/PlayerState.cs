// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class PlayerState : CreatureState
{
    public int playerNumber;
    public SlugcatStats.Name slugcatCharacter;
    public bool isGhost;
    public int foodInStomach;
    public int quarterFoodPoints;
    public bool permaDead;

    public PlayerState(AbstractCreature crit, int playerNumber, SlugcatStats.Name slugcatCharacter, bool isGhost) : base(crit)
    {
        this.playerNumber = playerNumber;
        this.slugcatCharacter = slugcatCharacter;
        this.isGhost = isGhost;
    }

    protected PlayerState() : this(null, 0, null, false) { }
}
