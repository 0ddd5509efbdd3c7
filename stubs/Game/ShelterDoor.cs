// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>A shelter's door; it starts closing when Close is called (the door's movement is not rebuilt).</summary>
public partial class ShelterDoor : UpdatableAndDeletable
{
    public bool closing;

    public ShelterDoor(Room room)
    {
        this.room = room;
    }

    public bool IsClosing => closing;

    public virtual void Close() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShelterDoor self) =>
    {
        self.closing = true;
    }, this);
}
