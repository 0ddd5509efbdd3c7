// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>What a creature remembers about how it relates to other individuals.</summary>
public partial class SocialMemory
{
    public List<SocialMemory.Relationship> relationShips = new List<SocialMemory.Relationship>();

    /// <summary>The relationship with an individual; a new neutral one is added when there is none.</summary>
    public virtual SocialMemory.Relationship GetOrInitiateRelationship(EntityID subjectID)
    {
        foreach (var r in relationShips)
            if (r.subjectID.Equals(subjectID)) return r;
        var added = new SocialMemory.Relationship(subjectID);
        relationShips.Add(added);
        return added;
    }
}
