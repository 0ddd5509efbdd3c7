// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

public partial class EggBugGraphics : GraphicsModule
{
    public EggBugGraphics(PhysicalObject ow) : base(ow, false) { }

    public EggBug bug => owner as EggBug;

    bool showEggs = true;
    /// <summary>Whether the bug's eggs are drawn (hooked getter: the plain body returns the stored value).</summary>
    public bool ShowEggs
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (EggBugGraphics self) => self.showEggs, this);
        set => showEggs = value;
    }
}
