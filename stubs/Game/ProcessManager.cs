// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ProcessManager
{
    public RainWorld rainWorld;
    /// <summary>The process (game or menu) that runs now.</summary>
    public MainLoopProcess currentMainLoop;
    /// <summary>The process asked for next, or null when none is pending.</summary>
    public ProcessID upcomingProcess;

    public ProcessManager(RainWorld rainWorld)
    {
        this.rainWorld = rainWorld;
    }

    public partial class ProcessID : ExtEnum<ProcessID>
    {
        public ProcessID(string value, bool register = false) : base(value, register) { }
        public static readonly ProcessID SleepScreen = new ProcessID("SleepScreen", true);
        public static readonly ProcessID DeathScreen = new ProcessID("DeathScreen", true);
    }
}
