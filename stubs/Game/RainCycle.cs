// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>The cycle timer: ticks counted up to the cycle length, at 40 ticks a second.</summary>
public partial class RainCycle
{
    public World world;
    /// <summary>Cycle length in ticks.</summary>
    public int cycleLength;
    /// <summary>Ticks passed this cycle.</summary>
    public int timer;
    /// <summary>Whether this region hides the rain timer.</summary>
    public bool RegionHidesTimer;

    /// <summary>A cycle of the given length in minutes.</summary>
    public RainCycle(World world, float minutes)
    {
        this.world = world;
        cycleLength = (int)(minutes * 40f * 60f);
    }

    /// <summary>Share of the cycle passed, 0 to 1.</summary>
    public float CycleProgression => cycleLength > 0 ? Mathf.Clamp01((float)timer / cycleLength) : 1f;
    /// <summary>Share of the cycle left, 0 to 1.</summary>
    public float AmountLeft => 1f - CycleProgression;

    public void Update()
    {
        timer++;
    }
}
