// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>The sprite engine's own random helpers: a separate generator, seeded with 0 at start so runs repeat.</summary>
public partial class RXRandom
{
    static readonly System.Random random = new System.Random(0);

    /// <summary>Puts the list in a random order (Fisher-Yates).</summary>
    public static void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
