// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Room
{
    public virtual void AddObject(UpdatableAndDeletable obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, UpdatableAndDeletable obj) => { }, this, obj);
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self) => { }, this);
    public Room(RainWorldGame game, World world, AbstractRoom abstractRoom, bool devUI)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, RainWorldGame game, World world, AbstractRoom abstractRoom, bool devUI) => { }, this, game, world, abstractRoom, devUI);
    }
    public virtual ChunkSoundEmitter PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition) => default, this, soundId, chunk, loop, vol, pitch, randomStartPosition);
    public virtual void PlaySound(SoundID soundId, Vector2 pos, float vol, float pitch) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room self, SoundID soundId, Vector2 pos, float vol, float pitch) => { }, this, soundId, pos, vol, pitch);
}
