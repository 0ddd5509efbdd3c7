// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class CreatureTemplate
{
    /// <summary>How one creature relates to another: a kind and a strength 0..1.</summary>
    public partial struct Relationship
    {
        public CreatureTemplate.Relationship.Type type;
        public float intensity;

        public Relationship(CreatureTemplate.Relationship.Type type, float intensity)
        {
            this.type = type;
            this.intensity = intensity;
        }
    }
}
