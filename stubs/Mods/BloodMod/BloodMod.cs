// Stand-in for BloodMod: only the members this plug-in uses; not the real BloodMod.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The blood plug-in's settings.</summary>
public static partial class BloodMod
{
    /// <summary>Blood colour per creature type name; empty until something registers colours.</summary>
    public static Dictionary<string, Color> creatureColors = new Dictionary<string, Color>();
}
