// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SSOracleBehavior
{
    public partial class Action : ExtEnum<Action>
    {
        public Action(string value, bool register = false) : base(value, register) { }
        public static readonly Action General_GiveMark = new Action("General_GiveMark", true);
        public static readonly Action General_MarkTalk = new Action("General_MarkTalk", true);
        public static readonly Action MeetWhite_Curious = new Action("MeetWhite_Curious", true);
        public static readonly Action MeetWhite_Shocked = new Action("MeetWhite_Shocked", true);
        public static readonly Action MeetWhite_Talking = new Action("MeetWhite_Talking", true);
        public static readonly Action ThrowOut_KillOnSight = new Action("ThrowOut_KillOnSight", true);
    }

    public partial class MovementBehavior : ExtEnum<MovementBehavior>
    {
        public MovementBehavior(string value, bool register = false) : base(value, register) { }
        public static readonly MovementBehavior Idle = new MovementBehavior("Idle", true);
        public static readonly MovementBehavior Investigate = new MovementBehavior("Investigate", true);
        public static readonly MovementBehavior KeepDistance = new MovementBehavior("KeepDistance", true);
    }
}
