// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DeathPersistentSaveData
{
    public partial class Tutorial : ExtEnum<Tutorial>
    {
        public Tutorial(string value, bool register = false) : base(value, register) { }
    }
}
