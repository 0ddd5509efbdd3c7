// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Smoke
{
    public partial class CyanLizardSmoke : SmokeSystem
    {
        public CyanLizardSmoke(Room room) : base(room) { }

        /// <summary>Puffs smoke: drawing only, nothing here.</summary>
        public void EmitSmoke(Vector2 pos, Vector2 vel, LizardGraphics lGraphics, bool big, float maxlifeTime)
        {
        }
    }
}
