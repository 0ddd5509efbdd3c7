// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class LizardSpit : UpdatableAndDeletable
{
    public LizardSpit(Vector2 pos, Vector2 vel, Lizard lizard) { }
}
