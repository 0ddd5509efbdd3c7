// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A saved option of a mod with a value of type T; it starts at its default.</summary>
public partial class Configurable<T> : ConfigurableBase
{
    public T Value;
    public readonly T DefaultValue;

    public Configurable(OptionInterface oi, string key, T defaultValue, ConfigurableInfo info) : base(oi, key, defaultValue == null ? "" : defaultValue.ToString(), info)
    {
        DefaultValue = defaultValue;
        Value = defaultValue;
    }

    public override object BoxedValue
    {
        get => Value;
        set => Value = (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    }
}
