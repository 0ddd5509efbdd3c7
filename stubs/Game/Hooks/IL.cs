// Stand-in for the host game: only the members this plug-in uses; not the real game.
using MonoMod.Cil;
using MonoMod.RuntimeDetour.HookGen;
namespace IL
{
    public static partial class LizardTongue
    {
        public static event ILContext.Manipulator LashOut
        {
            // The stub finds the target by name alone. It takes the first LizardTongue method
            // called LashOut, whatever its parameters, and looks it up again on every add and
            // remove. A generated IL hook is bound to one exact method instead.
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::LizardTongue), "LashOut"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::LizardTongue), "LashOut"), value);
        }
    }
}
namespace IL
{
    public static partial class LizardTongue
    {
        public static event ILContext.Manipulator Update
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::LizardTongue), "Update"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::LizardTongue), "Update"), value);
        }
    }
}
namespace IL
{
    public static partial class AirBreatherCreature
    {
        public static event ILContext.Manipulator Update
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::AirBreatherCreature), "Update"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::AirBreatherCreature), "Update"), value);
        }
    }
}
namespace IL
{
    public static partial class RegionGate
    {
        public static event ILContext.Manipulator PlayersStandingStill
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::RegionGate), "PlayersStandingStill"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::RegionGate), "PlayersStandingStill"), value);
        }
    }
}
namespace IL.MoreSlugcats
{
    public static partial class StowawayBug
    {
        public static event ILContext.Manipulator Update
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Update"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Update"), value);
        }
    }
}
namespace IL
{
    public static partial class ShortcutHandler
    {
        public static event ILContext.Manipulator Update
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::ShortcutHandler), "Update"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::ShortcutHandler), "Update"), value);
        }
    }
}
namespace IL
{
    public static partial class ShortcutHandler
    {
        public static event ILContext.Manipulator FlyingCreatureArrivedInRealizedRoom
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::ShortcutHandler), "FlyingCreatureArrivedInRealizedRoom"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::ShortcutHandler), "FlyingCreatureArrivedInRealizedRoom"), value);
        }
    }
}
namespace IL
{
    public static partial class ScavengersWorldAI
    {
        public static event ILContext.Manipulator Update
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::ScavengersWorldAI), "Update"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::ScavengersWorldAI), "Update"), value);
        }
    }
}
namespace IL
{
    public static partial class SaveState
    {
        public static event ILContext.Manipulator BringUpToDate
        {
            add => HookEndpointManager.Modify(HookGenTarget.Find(typeof(global::SaveState), "BringUpToDate"), value);
            remove => HookEndpointManager.Unmodify(HookGenTarget.Find(typeof(global::SaveState), "BringUpToDate"), value);
        }
    }
}
