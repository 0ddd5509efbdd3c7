// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Conversation
{
    /// <summary>A named cue ("panic", "maskoff", ...) for whoever handles it.</summary>
    public partial class SpecialEvent : DialogueEvent
    {
        public string eventName;

        public SpecialEvent(Conversation owner, int initialWait, string eventName) : base(owner, initialWait)
        {
            this.eventName = eventName;
        }
    }
}
