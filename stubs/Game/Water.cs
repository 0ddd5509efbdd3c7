// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>A room's body of water: its surface height and, per camera, how out of breath the followed creature looks.</summary>
public partial class Water : UpdatableAndDeletable
{
    /// <summary>Height of the surface in pixels.</summary>
    public float fWaterLevel;
    /// <summary>Per camera: [current, last] out-of-breath amount.</summary>
    public float[,] camerasOutOfBreathFac;

    /// <summary>Water in a room whose surface is at the top of the given tile row.</summary>
    public Water(Room room, int waterLevel)
    {
        this.room = room;
        fWaterLevel = room.MiddleOfTile(0, waterLevel).y + 10f;
        int cams = room.game != null && room.game.cameras != null ? room.game.cameras.Length : 1;
        camerasOutOfBreathFac = new float[cams, 2];
    }

    /// <summary>The room's tick runs the water's update.</summary>
    public override void Update(bool eu) => Update();

    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Water self) => { }, this);
}
