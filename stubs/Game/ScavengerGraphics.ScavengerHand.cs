// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
public partial class ScavengerGraphics
{
    public partial class ScavengerHand : Limb
    {
        /// <summary>Offset added to the hand's position while it holds a spear.</summary>
        public Vector2 spearPosAdd;
    }
}
