// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace RWCustom
{
    /// <summary>
    /// The game's maths helpers, computed for real. Angles are in degrees, 0 pointing up (+y) and
    /// growing clockwise (90 points right, +x).
    /// </summary>
    public static partial class Custom
    {
        public static float BetweenRoomsDistance(World world, WorldCoordinate a, WorldCoordinate b) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (World world, WorldCoordinate a, WorldCoordinate b) => 0f, world, a, b);

        /// <summary>The running game's RainWorld object (set by the game at start).</summary>
        public static RainWorld rainWorld;

        public static readonly IntVector2[] fourDirections =
        {
            new IntVector2(-1, 0), new IntVector2(0, -1), new IntVector2(1, 0), new IntVector2(0, 1)
        };

        public static readonly IntVector2[] fourDirectionsAndZero =
        {
            new IntVector2(-1, 0), new IntVector2(0, -1), new IntVector2(1, 0), new IntVector2(0, 1), new IntVector2(0, 0)
        };

        public static readonly IntVector2[] zeroAndEightDirectionsDiagonalsLast =
        {
            new IntVector2(0, 0),
            new IntVector2(-1, 0), new IntVector2(0, -1), new IntVector2(1, 0), new IntVector2(0, 1),
            new IntVector2(-1, -1), new IntVector2(1, -1), new IntVector2(1, 1), new IntVector2(-1, 1)
        };

        /// <summary>Unit vector pointing from A towards B (zero when they coincide).</summary>
        public static Vector2 DirVec(Vector2 A, Vector2 B) => (B - A).normalized;

        public static float Dist(Vector2 A, Vector2 B) => Vector2.Distance(A, B);

        /// <summary>True when A and B are closer than dist.</summary>
        public static bool DistLess(this Vector2 A, Vector2 B, float dist) => (A - B).sqrMagnitude < dist * dist;

        /// <summary>True when tiles A and B are closer than dist (in tiles).</summary>
        public static bool DistLess(IntVector2 A, IntVector2 B, float dist) => (A.x - B.x) * (A.x - B.x) + (A.y - B.y) * (A.y - B.y) < dist * dist;

        /// <summary>Random unit vector.</summary>
        public static Vector2 RNV() => DegToVec(UnityEngine.Random.value * 360f);

        /// <summary>Unit vector for an angle in degrees (0 = up, clockwise).</summary>
        public static Vector2 DegToVec(float ang)
        {
            float rad = ang * Mathf.Deg2Rad;
            return new Vector2((float)Math.Sin(rad), (float)Math.Cos(rad));
        }

        /// <summary>Angle in degrees (0 = up, clockwise, -180..180) of a vector.</summary>
        public static float VecToDeg(Vector2 v) => (float)Math.Atan2(v.x, v.y) * Mathf.Rad2Deg;

        /// <summary>Angle in degrees of the direction from A to B.</summary>
        public static float AimFromOneVectorToAnother(Vector2 A, Vector2 B) => VecToDeg(B - A);

        /// <summary>The vector turned by degAng degrees clockwise around the origin.</summary>
        public static Vector2 RotateAroundOrigo(Vector2 vec, float degAng)
        {
            float rad = degAng * Mathf.Deg2Rad;
            float c = (float)Math.Cos(rad), s = (float)Math.Sin(rad);
            return new Vector2(vec.x * c + vec.y * s, -vec.x * s + vec.y * c);
        }

        /// <summary>Unit vector at right angles to v (v turned a quarter anticlockwise).</summary>
        public static Vector2 PerpendicularVector(Vector2 v) => new Vector2(-v.y, v.x).normalized;

        /// <summary>Unit vector at right angles to the direction from A to B.</summary>
        public static Vector2 PerpendicularVector(Vector2 A, Vector2 B) => PerpendicularVector(DirVec(A, B));

        /// <summary>Maps val from the range fromA..fromB onto toA..toB (clamped).</summary>
        public static float LerpMap(float val, float fromA, float fromB, float toA, float toB) =>
            Mathf.Lerp(toA, toB, Mathf.InverseLerp(fromA, fromB, val));

        /// <summary>As LerpMap, with the 0..1 position raised to the power exponent first.</summary>
        public static float LerpMap(float val, float fromA, float fromB, float toA, float toB, float exponent) =>
            Mathf.Lerp(toA, toB, Mathf.Pow(Mathf.InverseLerp(fromA, fromB, val), exponent));

        /// <summary>Moves from towards to by the fraction lerp, then by at most tick more (never past to).</summary>
        public static float LerpAndTick(float from, float to, float lerp, float tick)
        {
            from = Mathf.Lerp(from, to, lerp);
            if (from < to)
                return Math.Min(from + tick, to);
            return Math.Max(from - tick, to);
        }

        public static int IntClamp(int val, int inclMin, int inclMax) => val < inclMin ? inclMin : (val > inclMax ? inclMax : val);

        /// <summary>-1, 0 or 1 by the sign of f.</summary>
        public static int SignZero(float f) => f > 0f ? 1 : (f < 0f ? -1 : 0);

        /// <summary>Screen blend of two 0..1 values: 1 - (1 - a)(1 - b).</summary>
        public static float Screen(float a, float b) => 1f - (1f - a) * (1f - b);

        /// <summary>
        /// S-shaped ease of a 0..1 value: flat near 0 and 1, steep in the middle; k = 1 is linear,
        /// smaller k gives a steeper S.
        /// </summary>
        public static float SCurve(float x, float k)
        {
            x = Mathf.Clamp01(x);
            float p = 1f / Math.Max(k, 0.0001f);
            if (x < 0.5f)
                return 0.5f * Mathf.Pow(2f * x, p);
            return 1f - 0.5f * Mathf.Pow(2f * (1f - x), p);
        }

        /// <summary>Point on the (infinite) line through A and B closest to point.</summary>
        public static Vector2 ClosestPointOnLine(Vector2 A, Vector2 B, Vector2 point)
        {
            Vector2 ab = B - A;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1E-10f)
                return A;
            return A + ab * (Vector2.Dot(point - A, ab) / len2);
        }

        /// <summary>Moves a towards b by at most maxDelta.</summary>
        public static Vector2 MoveTowards(Vector2 a, Vector2 b, float maxDelta)
        {
            Vector2 d = b - a;
            float m = d.magnitude;
            if (m <= maxDelta || m < 1E-10f)
                return b;
            return a + d / m * maxDelta;
        }

        /// <summary>True when pos lies in rect (edges included).</summary>
        public static bool InsideRect(IntVector2 pos, IntRect rect) =>
            pos.x >= rect.left && pos.x <= rect.right && pos.y >= rect.bottom && pos.y <= rect.top;

        /// <summary>The point clamped into the rectangle.</summary>
        public static Vector2 RestrictInRect(Vector2 vec, FloatRect rect) =>
            new Vector2(Mathf.Clamp(vec.x, rect.left, rect.right), Mathf.Clamp(vec.y, rect.bottom, rect.top));

        /// <summary>Tile distance |dx| + |dy| between two positions.</summary>
        public static int ManhattanDistance(WorldCoordinate a, WorldCoordinate b) => Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);

        public static int ManhattanDistance(IntVector2 a, IntVector2 b) => Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);

        /// <summary>A coordinate for a tile in a room, not at any node.</summary>
        public static WorldCoordinate MakeWorldCoordinate(IntVector2 pos, int room) => new WorldCoordinate(room, pos.x, pos.y, -1);

        /// <summary>Colour from a six-digit hex string "RRGGBB" (an optional '#' is skipped).</summary>
        public static Color hexToColor(string hex)
        {
            hex = hex.TrimStart('#');
            float Part(int i) => Convert.ToInt32(hex.Substring(i, 2), 16) / 255f;
            return new Color(Part(0), Part(2), Part(4), 1f);
        }

        /// <summary>Name of the font labels are written in.</summary>
        public static string GetFont() => "font";
    }
}
