// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RainWorld
{
    /// <summary>Whether the game writes its debug logs.</summary>
    public static bool ShowLogs;

    /// <summary>Shaders by name; plug-ins add their own at mod start.</summary>
    public Dictionary<string, FShader> Shaders = new Dictionary<string, FShader>();
    public Options options;
    public PlayerProgression progression;
    public ProcessManager processManager;
    public InGameTranslator inGameTranslator;
    public Vector2 screenSize;
    public bool ExpeditionMode;
    public bool safariMode;

    public RainWorld()
    {
        options = new Options();
        screenSize = options.ScreenSize;
        progression = new PlayerProgression(this);
        inGameTranslator = new InGameTranslator();
        processManager = new ProcessManager(this);
        // The game's own shaders that plug-ins look up by name.
        foreach (string name in new[] { "Basic", "FlatLight" })
            Shaders[name] = FShader.CreateShader(name, new Shader(name));
    }

    public virtual void OnModsInit() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorld self) => { }, this);
    public virtual void PostModsInit() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorld self) => { }, this);
}
