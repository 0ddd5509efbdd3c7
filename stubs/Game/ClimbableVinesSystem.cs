// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The climbable vines of a room. Positions along a vine are computed on its chain of points;
/// how vines sway when pushed or held is physics and is not rebuilt.
/// </summary>
public partial class ClimbableVinesSystem
{
    public Room room;
    public List<IClimbableVine> vines = new List<IClimbableVine>();

    public ClimbableVinesSystem(Room room)
    {
        this.room = room;
    }

    public IClimbableVine GetVineObject(VinePosition vPos) => vPos != null && vPos.vine >= 0 && vPos.vine < vines.Count ? vines[vPos.vine] : null;

    /// <summary>Length of a vine along its points.</summary>
    public float TotalLength(int vine)
    {
        IClimbableVine v = vines[vine];
        float length = 0f;
        for (int i = 1; i < v.TotalPositions(); i++) length += Vector2.Distance(v.Pos(i - 1), v.Pos(i));
        return length;
    }

    /// <summary>The segment a place falls on (index of its first point) and how far along that segment (0 to 1).</summary>
    void Locate(VinePosition vPos, out int segment, out float t)
    {
        IClimbableVine v = vines[vPos.vine];
        int n = v.TotalPositions();
        segment = 0;
        t = 0f;
        if (n < 2) return;
        float goal = Mathf.Clamp01(vPos.floatPos) * TotalLength(vPos.vine);
        float walked = 0f;
        for (int i = 1; i < n; i++)
        {
            float seg = Vector2.Distance(v.Pos(i - 1), v.Pos(i));
            if (walked + seg >= goal || i == n - 1)
            {
                segment = i - 1;
                t = seg > 0f ? Mathf.Clamp01((goal - walked) / seg) : 0f;
                return;
            }
            walked += seg;
        }
    }

    /// <summary>The point in the room where a place on a vine is.</summary>
    public Vector2 OnVinePos(VinePosition vPos)
    {
        IClimbableVine v = vines[vPos.vine];
        if (v.TotalPositions() < 2) return v.TotalPositions() == 1 ? v.Pos(0) : Vector2.zero;
        Locate(vPos, out int s, out float t);
        return Vector2.Lerp(v.Pos(s), v.Pos(s + 1), t);
    }

    /// <summary>The direction the vine runs at a place (towards its end).</summary>
    public Vector2 VineDir(VinePosition vPos)
    {
        IClimbableVine v = vines[vPos.vine];
        if (v.TotalPositions() < 2) return new Vector2(0f, 1f);
        Locate(vPos, out int s, out float t);
        return (v.Pos(s + 1) - v.Pos(s)).normalized;
    }

    /// <summary>The vine's thickness at a place.</summary>
    public float VineRad(VinePosition vPos)
    {
        IClimbableVine v = vines[vPos.vine];
        if (v.TotalPositions() < 2) return v.TotalPositions() == 1 ? v.Rad(0) : 0f;
        Locate(vPos, out int s, out float t);
        return Mathf.Lerp(v.Rad(s), v.Rad(s + 1), t);
    }

    /// <summary>How much of a step towards goalPos goes along the vine (positive towards its end), at most 1.</summary>
    public float ClimbOnVineSpeed(VinePosition vPos, Vector2 goalPos)
    {
        Vector2 d = goalPos - OnVinePos(vPos);
        if (d.magnitude == 0f) return 0f;
        return Vector2.Dot(VineDir(vPos), d.normalized);
    }

    /// <summary>The nearest place on any vine touched by a circle, or null.</summary>
    public VinePosition VineOverlap(Vector2 pos, float rad) => Nearest(pos, rad, -1);

    /// <summary>A place on another vine touched by a circle round goalPos, or null.</summary>
    public VinePosition VineSwitch(VinePosition vPos, Vector2 goalPos, float rad) => Nearest(goalPos, rad, vPos != null ? vPos.vine : -1);

    VinePosition Nearest(Vector2 pos, float rad, int skipVine)
    {
        VinePosition best = null;
        float bestDist = float.MaxValue;
        for (int vi = 0; vi < vines.Count; vi++)
        {
            if (vi == skipVine) continue;
            IClimbableVine v = vines[vi];
            int n = v.TotalPositions();
            float total = TotalLength(vi);
            float walked = 0f;
            for (int i = 1; i < n; i++)
            {
                Vector2 a = v.Pos(i - 1), b = v.Pos(i);
                float seg = Vector2.Distance(a, b);
                float t = seg > 0f ? Mathf.Clamp01(Vector2.Dot(pos - a, b - a) / (seg * seg)) : 0f;
                float dist = Vector2.Distance(pos, Vector2.Lerp(a, b, t));
                if (dist < rad + Mathf.Lerp(v.Rad(i - 1), v.Rad(i), t) && dist < bestDist)
                {
                    bestDist = dist;
                    best = new VinePosition(vi, total > 0f ? (walked + seg * t) / total : 0f);
                }
                walked += seg;
            }
        }
        return best;
    }

    /// <summary>A vine can always be held here.</summary>
    public bool VineCurrentlyClimbable(VinePosition vPos) => true;

    // Swaying, holding and pulling chunks along the vine are physics (not rebuilt).
    public void PushAtVine(VinePosition vPos, Vector2 push) { }
    public void VineBeingClimbedOn(VinePosition vPos, Creature crit) { }
    public void ConnectChunkToVine(BodyChunk chunk, VinePosition vPos, float conRad) { }
}
