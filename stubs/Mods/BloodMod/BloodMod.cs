// Stand-in for BloodMod: only the members this plug-in uses; not the real BloodMod.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The blood plug-in's settings.</summary>
public static partial class BloodMod
{
    /// <summary>Blood colour per creature type name: one (red) for every creature type of the game.</summary>
    public static Dictionary<string, Color> creatureColors = StaticWorld.creatureTemplates.ToDictionary(t => t.type.ToString(), t => Color.red);
}
