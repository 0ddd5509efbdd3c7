// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SocialMemory
{
    /// <summary>How much a creature likes and knows one individual.</summary>
    public partial class Relationship
    {
        public EntityID subjectID;
        public float like;
        public float tempLike;
        public float know;

        public Relationship(EntityID subjectID) { this.subjectID = subjectID; }

        /// <summary>Lets temporary feelings fade over time: social logic is not rebuilt here.</summary>
        public virtual void EvenOutTemps(float speed) { }
    }
}
