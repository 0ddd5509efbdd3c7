// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>What a creature keeps between realizations: alive or not, meat left, saved strings.</summary>
public partial class CreatureState
{
    public AbstractCreature creature;
    public bool alive = true;
    public int meatLeft;
    /// <summary>Saved "key&lt;cC&gt;value" entries, by key.</summary>
    public Dictionary<string, string> unrecognizedSaveStrings = new Dictionary<string, string>();
    public SocialMemory socialMemory = new SocialMemory();

    public CreatureState(AbstractCreature creature)
    {
        this.creature = creature;
        if (creature != null && creature.creatureTemplate != null)
        {
            meatLeft = creature.creatureTemplate.meatPoints;
        }
    }

    protected CreatureState() : this(null) { }

    public bool dead => !alive;

    /// <summary>A cycle passed: nothing is kept per cycle here.</summary>
    public virtual void CycleTick()
    {
    }

    /// <summary>Keeps every "key&lt;cC&gt;value" entry in <see cref="unrecognizedSaveStrings"/>.</summary>
    public virtual void LoadFromString(string[] s) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CreatureState self, string[] s) => { self.KeepSaveStrings(s); }, this, s);

    void KeepSaveStrings(string[] s)
    {
        if (s == null)
        {
            return;
        }
        foreach (string entry in s)
        {
            string[] parts = Regex.Split(entry, "<cC>");
            if (parts.Length >= 2 && parts[0].Length > 0)
            {
                unrecognizedSaveStrings[parts[0]] = parts[1];
            }
        }
    }
}
