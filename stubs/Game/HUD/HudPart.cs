// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace HUD
{
    /// <summary>One part of a HUD.</summary>
    public partial class HudPart
    {
        public HUD hud;
        public bool slatedForDeletion;

        public HudPart(HUD hud)
        {
            this.hud = hud;
        }

        public virtual void Update() { }
        public virtual void Draw(float timeStacker) { }
        public virtual void ClearSprites() { }
    }
}
