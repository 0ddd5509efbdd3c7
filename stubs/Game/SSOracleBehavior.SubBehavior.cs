// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SSOracleBehavior
{
    /// <summary>A part of an iterator's behaviour; it reads and sets the owner's state.</summary>
    public partial class SubBehavior
    {
        public SSOracleBehavior owner;
        public SubBehavID ID;

        public SubBehavior() { }

        public SubBehavior(SSOracleBehavior owner, SubBehavID ID)
        {
            this.owner = owner;
            this.ID = ID;
        }

        public Oracle oracle => owner.oracle;
        public Player player => owner.player;
        public Action action => owner.action;
        public int inActionCounter => owner.inActionCounter;
        public MovementBehavior movementBehavior
        {
            get => owner.movementBehavior;
            set => owner.movementBehavior = value;
        }

        public virtual void Update() { }

        public partial class SubBehavID : ExtEnum<SubBehavID>
        {
            public SubBehavID(string value, bool register = false) : base(value, register) { }
            public static readonly SubBehavID MeetWhite = new SubBehavID("MeetWhite", true);
            public static readonly SubBehavID ThrowOut = new SubBehavID("ThrowOut", true);
        }
    }
}
