// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
public partial class ScavengerAbstractAI
{
    /// <summary>A group of scavengers with a leader and a mission.</summary>
    public partial class ScavengerSquad
    {
        public AbstractCreature leader;
        public List<AbstractCreature> members = new List<AbstractCreature>();
        public AbstractCreature targetCreature;
        public MissionID missionType { get; set; }

        /// <summary>Takes the member out; a removed leader is replaced by the first remaining member (or none).</summary>
        public void RemoveMember(AbstractCreature removeMember)
        {
            members.Remove(removeMember);
            if (leader == removeMember)
            {
                leader = members.Count > 0 ? members[0] : null;
            }
        }

        public partial class MissionID : ExtEnum<MissionID>
        {
            public MissionID(string value, bool register = false) : base(value, register) { }
            public static readonly MissionID HuntCreature = new MissionID("HuntCreature", true);
            public static readonly MissionID ProtectCreature = new MissionID("ProtectCreature", true);
        }
    }
}
