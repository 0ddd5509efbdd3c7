// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace HUD
{
    public partial class HudPart
    {
        public virtual void Update() { }
        public virtual void Draw(float timeStacker) { }
    }
}
