// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The engine's shared pseudo-random generator: a real xorshift128 generator whose whole state
    /// can be read and restored (Random.state) or reseeded (InitState). At start it is seeded with 0,
    /// so runs are repeatable.
    /// </summary>
    public static partial class Random
    {
        /// <summary>The four 32-bit words of the generator's state.</summary>
        [Serializable]
        public partial struct State
        {
            internal uint s0;
            internal uint s1;
            internal uint s2;
            internal uint s3;
        }

        static State current = Seeded(0);

        static State Seeded(int seed)
        {
            State s;
            s.s0 = (uint)seed;
            s.s1 = s.s0 * 1812433253u + 1u;
            s.s2 = s.s1 * 1812433253u + 1u;
            s.s3 = s.s2 * 1812433253u + 1u;
            return s;
        }

        static uint Next()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }

        public static State state
        {
            get => current;
            set => current = value;
        }

        public static void InitState(int seed) => current = Seeded(seed);

        /// <summary>A float from 0 to 1, both inclusive.</summary>
        public static float value => (Next() & 0x7FFFFFu) / 8388607f;

        /// <summary>A float from min to max, both inclusive.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>An int from min (inclusive) to max (exclusive); min itself when they are equal; when max &lt; min, from max (exclusive) to min (inclusive).</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + (long)(Next() % (uint)((long)maxExclusive - minInclusive)));
            return (int)(minInclusive - (long)(Next() % (uint)((long)minInclusive - maxExclusive)));
        }
    }
}
