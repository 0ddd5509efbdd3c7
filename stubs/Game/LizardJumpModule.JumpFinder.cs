// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

public partial class LizardJumpModule
{
    public partial class JumpFinder
    {
        public Room room;
        public LizardJumpModule owner;
        public IntVector2 startPos;
        public bool chainJump;
        public int fade;
        public bool slatedForDeletion;

        public JumpFinder(Room room, LizardJumpModule owner, IntVector2 startPos, bool chainJump)
        {
            this.room = room;
            this.owner = owner;
            this.startPos = startPos;
            this.chainJump = chainJump;
        }

        // The jump path search of the real game is not rebuilt here.
        public void Update() { }

        public void Destroy()
        {
            slatedForDeletion = true;
        }
    }
}
