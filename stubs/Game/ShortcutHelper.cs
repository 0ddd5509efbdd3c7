// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>Keeps objects out of shortcut entrances; the pushing itself is physics and is not rebuilt.</summary>
public partial class ShortcutHelper : UpdatableAndDeletable
{
    public List<PhysicalObject> pushOutObjects = new List<PhysicalObject>();

    public ShortcutHelper(Room room)
    {
        this.room = room;
    }

    public virtual void AddPushOutObject(PhysicalObject obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutHelper self, PhysicalObject obj) =>
    {
        if (!self.pushOutObjects.Contains(obj)) self.pushOutObjects.Add(obj);
    }, this, obj);
}
