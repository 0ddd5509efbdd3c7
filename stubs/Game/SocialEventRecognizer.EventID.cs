// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SocialEventRecognizer
{
    public partial class EventID : ExtEnum<EventID>
    {
        public EventID(string value, bool register = false) : base(value, register) { }
        public static readonly EventID LethalAttack = new EventID("LethalAttack", true);
    }
}
