// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Description (and optional extra data) of a configurable.</summary>
public partial class ConfigurableInfo
{
    public string description;
    public object[] Tags;

    public ConfigurableInfo(string description, params object[] tags)
    {
        this.description = description;
        Tags = tags;
    }
}
