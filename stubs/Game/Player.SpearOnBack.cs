// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player
{
    /// <summary>A spear carried on this player's back.</summary>
    public partial class SpearOnBack
    {
        public Player owner;
        public Spear spear;
        public bool increment;
        public bool interactionLocked;

        public SpearOnBack(Player owner) { this.owner = owner; }

        /// <summary>The spear comes off the back.</summary>
        public virtual void DropSpear()
        {
            spear = null;
        }
    }
}
