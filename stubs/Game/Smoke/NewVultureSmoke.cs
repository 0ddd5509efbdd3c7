// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Smoke
{
    public partial class NewVultureSmoke : SmokeSystem
    {
        /// <summary>Where the next smoke comes out.</summary>
        public Vector2 pos;

        public NewVultureSmoke(Room room) : base(room)
        {
        }

        /// <summary>Puffs smoke: drawing only, nothing here.</summary>
        public void EmitSmoke(Vector2 vel, float power)
        {
        }
    }
}
