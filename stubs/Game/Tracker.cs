// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Tracker : AIModule
{
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Tracker self) => { }, this);

    /// <summary>The creatures this tracker knows about.</summary>
    public List<Tracker.CreatureRepresentation> creatures = new List<Tracker.CreatureRepresentation>();

    public int CreaturesCount => creatures.Count;

    public Tracker.CreatureRepresentation GetRep(int index) => creatures[index];

    /// <summary>The representation of a creature; a new one is added when asked to and there is none.</summary>
    public virtual Tracker.CreatureRepresentation RepresentationForCreature(AbstractCreature crit, bool addIfMissing)
    {
        foreach (var rep in creatures)
            if (rep.representedCreature == crit) return rep;
        if (!addIfMissing || crit == null) return null;
        var added = new Tracker.CreatureRepresentation(this, crit);
        creatures.Add(added);
        return added;
    }

    /// <summary>The representation of the creature an object is, if it is a creature.</summary>
    public virtual Tracker.CreatureRepresentation RepresentationForObject(PhysicalObject obj, bool AddIfMissing)
    {
        if (!(obj is Creature crit)) return null;
        return RepresentationForCreature(crit.abstractCreature, AddIfMissing);
    }

    /// <summary>The tracker sees a creature: it is represented, and in visual contact.</summary>
    public virtual void SeeCreature(AbstractCreature crit)
    {
        var rep = RepresentationForCreature(crit, true);
        if (rep != null) rep.visualContact = true;
    }

    /// <summary>Tells the AI that a creature has been noticed; the stand-in AI does not react.</summary>
    public virtual void CreatureNoticed(AbstractCreature crit) { }

    /// <summary>The tracker forgets a creature: its representation is removed.</summary>
    public virtual void ForgetCreature(AbstractCreature crit)
    {
        creatures.RemoveAll(rep => rep.representedCreature == crit);
    }
}
