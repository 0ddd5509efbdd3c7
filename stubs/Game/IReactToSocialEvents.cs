// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>An AI that reacts to what creatures do to each other.</summary>
public partial interface IReactToSocialEvents
{
    void SocialEvent(SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem);
}
