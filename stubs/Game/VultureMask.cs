// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class VultureMask : PlayerCarryableItem, IDrawable
{
    public MoreSlugcats.VultureMaskGraphics maskGfx;
    /// <summary>How far the mask is in falling off a vulture, 0..1; -1 when it is not falling off.</summary>
    public float fallOffVultureMode = -1f;

    public VultureMask(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject)
    {
        maskGfx = new MoreSlugcats.VultureMaskGraphics(this, King ? VultureMask.MaskType.KING : VultureMask.MaskType.NORMAL, 0, AbstrMsk != null ? AbstrMsk.spriteOverride : "");
        if (AbstrMsk != null)
        {
            maskGfx.GenerateColor(AbstrMsk.colorSeed);
        }
    }

    public VultureMask.AbstractVultureMask AbstrMsk => abstractPhysicalObject as VultureMask.AbstractVultureMask;

    public bool King => AbstrMsk != null && AbstrMsk.king;
}
