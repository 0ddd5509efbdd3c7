// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using UnityEngine;

namespace RWCustom
{
    /// <summary>A pair of ints (a tile position or a direction); computes for real.</summary>
    public partial struct IntVector2 : IEquatable<IntVector2>
    {
        public int x;
        public int y;

        public IntVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 ToVector2() => new Vector2(x, y);

        /// <summary>Each component reduced to its sign (-1, 0 or 1).</summary>
        public static IntVector2 ClampAtOne(IntVector2 vec) => new IntVector2(Math.Sign(vec.x), Math.Sign(vec.y));

        /// <summary>Straight-line distance to another position.</summary>
        public float FloatDist(IntVector2 other)
        {
            float dx = x - other.x, dy = y - other.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static IntVector2 operator +(IntVector2 a, IntVector2 b) => new IntVector2(a.x + b.x, a.y + b.y);
        public static IntVector2 operator -(IntVector2 a, IntVector2 b) => new IntVector2(a.x - b.x, a.y - b.y);
        public static IntVector2 operator -(IntVector2 a) => new IntVector2(-a.x, -a.y);
        public static IntVector2 operator *(IntVector2 a, int m) => new IntVector2(a.x * m, a.y * m);
        public static bool operator ==(IntVector2 a, IntVector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(IntVector2 a, IntVector2 b) => !(a == b);

        public bool Equals(IntVector2 other) => this == other;
        public override bool Equals(object obj) => obj is IntVector2 v && this == v;
        public override int GetHashCode() => x * 73856093 ^ y * 19349663;
        public override string ToString() => $"{x},{y}";
    }
}
