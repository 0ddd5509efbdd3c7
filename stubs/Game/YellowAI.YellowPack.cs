// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

public partial class YellowAI
{
    public partial class YellowPack
    {
        public List<YellowAI.YellowPack.PackMember> members = new List<YellowAI.YellowPack.PackMember>();
        public AbstractCreature PackLeader { get; set; }

        /// <summary>Takes the lizard out of the member list (and out of the lead).</summary>
        public void RemoveLizard(AbstractCreature removeLizard)
        {
            for (int i = members.Count - 1; i >= 0; i--)
            {
                if (members[i].lizard == removeLizard) members.RemoveAt(i);
            }
            if (PackLeader == removeLizard) PackLeader = null;
        }
    }
}
