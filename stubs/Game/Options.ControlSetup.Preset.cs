// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Options
{
    public partial class ControlSetup
    {
        /// <summary>A controller layout.</summary>
        public partial class Preset : ExtEnum<Preset>
        {
            public Preset(string value, bool register = false) : base(value, register) { }
            public static readonly Preset KeyboardSinglePlayer = new Preset("KeyboardSinglePlayer", true);
        }
    }
}
