using System;
using System.Linq;
using System.Reflection;
using Example;
using MonoMod.RuntimeDetour.HookGen;
using QuasaRen;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>
    /// Starts the plug-in once through the example's host, with the other plug-ins it works with
    /// active (their hooks are set up once per process), and opens its options menu.
    /// </summary>
    public class GameFixture
    {
        public static readonly string[] OtherMods = { "SBCameraScroll", "theincandescent", "pom", "LineOfSight" };

        public GameHost Host { get; } = new GameHost();

        public GameFixture()
        {
            Host.Start(OtherMods);
            Host.OpenOptions();
        }

        /// <summary>Runs with the plug-in started again as the game does with the named plug-ins also active, then as before.</summary>
        public static void WithMods(GameHost host, Action run, params string[] mods)
        {
            host.Stop();
            host.Start(OtherMods.Concat(mods));
            host.OpenOptions();
            try { run(); }
            finally
            {
                host.Stop();
                host.Start(OtherMods);
                host.OpenOptions();
            }
        }

        /// <summary>Runs with a probe under every hook, just above the game's own body: it sees what the game's code is given.</summary>
        public static void Beneath(MethodBase method, Delegate probe, Action run)
        {
            Delegate[] hooks = HookEndpointManager.GetHooks(method).ToArray();
            Assert.NotEmpty(hooks);
            foreach (Delegate h in hooks) HookEndpointManager.Remove(method, h);
            HookEndpointManager.Add(method, probe);
            foreach (Delegate h in hooks) HookEndpointManager.Add(method, h);
            try { run(); }
            finally { HookEndpointManager.Remove(method, probe); }
        }

        /// <summary>
        /// How many detours the plug-in has on the stand-in game's methods and getters (the other
        /// plug-ins' methods, which it hooks once per process, are not counted).
        /// </summary>
        public static int PluginDetoursOnGame()
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Assembly plugin = typeof(Main).Assembly;
            return typeof(RainWorld).Assembly.GetTypes()
                .Where(t => !new[] { "On", "IL", "SBCameraScroll", "Hailstorm", "Pom", "LineOfSight" }.Contains((t.Namespace ?? "").Split('.')[0]))
                .SelectMany(t => t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all)))
                .Sum(m => HookEndpointManager.GetHooks(m).Count(h => h.Method.DeclaringType.Assembly == plugin
                    || h.Target != null && h.Target.GetType().Assembly == plugin));
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
