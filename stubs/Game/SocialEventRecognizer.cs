// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SocialEventRecognizer
{
    public virtual void SocialEvent(SocialEventRecognizer.EventID ID, Creature subjectCreature, Creature objectCreature, PhysicalObject involvedItem) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SocialEventRecognizer self, SocialEventRecognizer.EventID ID, Creature subjectCreature, Creature objectCreature, PhysicalObject involvedItem) => { }, this, ID, subjectCreature, objectCreature, involvedItem);

    /// <summary>The room whose social events this recognizer sees.</summary>
    public Room room;

    /// <summary>A creature put an item down: the stand-in has no onlookers to tell.</summary>
    public virtual void CreaturePutItemOnGround(PhysicalObject item, Creature creature) { }
}
