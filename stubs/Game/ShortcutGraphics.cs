// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ShortcutGraphics
{
    public virtual void GenerateSprites() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self) => { }, this);
    public virtual void Draw(float timeStacker, Vector2 camPos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self, float timeStacker, Vector2 camPos) => { }, this, timeStacker, camPos);
    public virtual Color ShortCutColor(Creature crit, IntVector2 pos) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ShortcutGraphics self, Creature crit, IntVector2 pos) => default, this, crit, pos);
}
