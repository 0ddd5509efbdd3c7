// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A saved option of a mod, whatever its value type.</summary>
public abstract partial class ConfigurableBase
{
    public OptionInterface OI;
    public string key;
    public ConfigurableInfo info;
    /// <summary>The default value, as text.</summary>
    public string defaultValue;

    protected ConfigurableBase(OptionInterface oi, string key, string defaultValue, ConfigurableInfo info)
    {
        OI = oi;
        this.key = key;
        this.defaultValue = defaultValue;
        this.info = info;
    }

    /// <summary>The current value, boxed.</summary>
    public abstract object BoxedValue { get; set; }
}
