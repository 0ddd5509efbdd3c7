// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Per-breed numbers of a lizard (Lizard.lizardParams): plain fields.</summary>
public partial class LizardBreedParams
{
    public float baseSpeed;
    public float biteDamage;
    public int biteDelay;
    public float biteDominance;
    public float biteHomingSpeed;
    public float attemptBiteRadius;
    public float headSize;
    public float jawOpenAngle;
    public float jawOpenLowerJawFac;
    public float maxMusclePower;
    public int regainFootingCounter;
    public bool smoothenLegMovement;
    public float tongueAttackRange;
    public float wiggleSpeed;
}
