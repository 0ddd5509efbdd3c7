// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player
{
    public partial class AnimationIndex : ExtEnum<AnimationIndex>
    {
        public AnimationIndex(string value, bool register = false) : base(value, register) { }
        public static readonly AnimationIndex Roll = new AnimationIndex("Roll", true);
    }
}
