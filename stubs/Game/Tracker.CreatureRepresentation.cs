// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

public partial class Tracker
{
    /// <summary>What a tracker knows about one creature.</summary>
    public partial class CreatureRepresentation
    {
        public Tracker parent;
        public AbstractCreature representedCreature;
        public bool visualContact;
        public RelationshipTracker.DynamicRelationship dynamicRelationship;

        public CreatureRepresentation(Tracker parent, AbstractCreature representedCreature)
        {
            this.parent = parent;
            this.representedCreature = representedCreature;
        }

        /// <summary>Where the creature is believed to be (plain: where it is).</summary>
        public virtual WorldCoordinate BestGuessForPosition() => representedCreature.pos;

        /// <summary>Whether the creature is seen now (plain body: the stored flag).</summary>
        public bool VisualContact => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CreatureRepresentation self) => self.visualContact, this);
    }
}
