// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>Links each mod id to the options interface it registered.</summary>
public static partial class MachineConnector
{
    static readonly Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();

    public static void SetRegisteredOI(string modID, OptionInterface oi)
    {
        registered[modID] = oi;
    }

    /// <summary>The options interface the mod registered, or null.</summary>
    public static OptionInterface GetRegisteredOI(string modID)
    {
        return registered.TryGetValue(modID, out OptionInterface oi) ? oi : null;
    }
}
