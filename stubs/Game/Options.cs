// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Options
{
    /// <summary>The game's screen size in pixels.</summary>
    public Vector2 ScreenSize = new Vector2(1366f, 768f);
    public JollyDifficulty jollyDifficulty = JollyDifficulty.NORMAL;
    public JollyColorMode jollyColorMode = JollyColorMode.DEFAULT;

    public partial class JollyDifficulty : ExtEnum<JollyDifficulty>
    {
        public JollyDifficulty(string value, bool register = false) : base(value, register) { }
        public static readonly JollyDifficulty EASY = new JollyDifficulty("EASY", true);
        public static readonly JollyDifficulty NORMAL = new JollyDifficulty("NORMAL", true);
        public static readonly JollyDifficulty HARD = new JollyDifficulty("HARD", true);
    }

    public partial class JollyColorMode : ExtEnum<JollyColorMode>
    {
        public JollyColorMode(string value, bool register = false) : base(value, register) { }
        public static readonly JollyColorMode DEFAULT = new JollyColorMode("DEFAULT", true);
        public static readonly JollyColorMode AUTO = new JollyColorMode("AUTO", true);
        public static readonly JollyColorMode CUSTOM = new JollyColorMode("CUSTOM", true);
    }
}
