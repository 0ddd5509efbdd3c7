// Stand-in for Hailstorm: only the members this plug-in uses; not the real Hailstorm.
using UnityEngine;

namespace Hailstorm
{
    /// <summary>A puff of freezing breath: holds what it was made with.</summary>
    public partial class FreezerMist : CosmeticSprite
    {
        public Vector2 pos;
        public Vector2 vel;
        public Color color1;
        public Color color2;
        public float opacity;
        public AbstractCreature killTagHolder;
        public InsectCoordinator insectCoordinator;
        public bool fromLizard;

        public FreezerMist(Vector2 pos, Vector2 vel, Color color1, Color color2, float opacity, AbstractCreature killTagHolder, InsectCoordinator insectCoordinator, bool fromLizard)
        {
            this.pos = pos;
            this.vel = vel;
            this.color1 = color1;
            this.color2 = color2;
            this.opacity = opacity;
            this.killTagHolder = killTagHolder;
            this.insectCoordinator = insectCoordinator;
            this.fromLizard = fromLizard;
        }
    }
}
