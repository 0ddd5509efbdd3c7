using System;
using System.Collections.Generic;

namespace QuasaRen;

public static class Extras
{
    // One wrapper per loader, so that the same call in OnDisable names the handler OnEnable added.
    private static readonly Dictionary<Action<RainWorld>, On.RainWorld.hook_OnModsInit> initWrappers = new();

    // Runs the game's own OnModsInit, then the loader once.
    public static On.RainWorld.hook_OnModsInit WrapInit(Action<RainWorld> loader)
    {
        if (!initWrappers.TryGetValue(loader, out var wrapper))
        {
            bool loaded = false;
            wrapper = (orig, self) =>
            {
                orig(self);
                if (loaded) return;
                loaded = true;
                loader(self);
            };
            initWrappers[loader] = wrapper;
        }
        return wrapper;
    }
}
