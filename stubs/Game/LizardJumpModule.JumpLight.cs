// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class LizardJumpModule
{
    public partial class JumpLight : CosmeticSprite
    {
        public JumpLight(Vector2 pos, LizardGraphics lGraphics, float power) { }
    }
}
