// Stand-in for the blood plug-in: only the members this plug-in uses; not the real blood plug-in.
public partial class BloodParticle : CosmeticSprite
{
}
