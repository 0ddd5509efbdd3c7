// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player
{
    /// <summary>A slugcat riding on this player's back.</summary>
    public partial class SlugOnBack
    {
        public Player owner;
        public Player slugcat;
        public bool increment;
        public bool interactionLocked;

        public SlugOnBack(Player owner) { this.owner = owner; }

        /// <summary>The rider gets off: it no longer rides on the owner.</summary>
        public virtual void DropSlug()
        {
            if (slugcat != null && slugcat.onBack == owner) slugcat.onBack = null;
            slugcat = null;
        }
    }
}
