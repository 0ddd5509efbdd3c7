using UnityEngine;
using RWCustom;
using System.Linq;
using System;
using MoreSlugcats;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using System.Runtime.CompilerServices;
using BepInEx;

/// <summary>
/// Strand of points tied from the player's body to the host; each point row holds [pos, lastPos,
/// vel, (life, lifespan)].
/// </summary>
public class BurstNerves : CosmeticSprite {
    /// <summary>
    /// Row 0 is the end pinned to the player and the last row the end pinned to the host; the rows
    /// in between are free points joined in order.
    /// </summary>
    public Vector2[,] points;

    /// <summary>
    /// Random unit offset added to each end's chunk rotation, so the direction in which the strand
    /// leaves the player and the host differs per instance.
    /// </summary>
    public Vector2 randrotation = Custom.RNV();

    Creature host;
    Player player;
    bool nervetissue;

    Color fogColor;
    Color threadCol;
    Color blackColor;

    BodyChunk _plychunk1;
    BodyChunk _plychunk2;
    float _plychunkfac;
    /// <summary>
    /// The chunks and the blend factor are picked once, on first use, so the head stays at one
    /// random spot on the line between the player's first two body chunks.
    /// </summary>
    Vector2 plychunkpos {
        get {
            if(_plychunk1 == null || _plychunk2 == null) {
                _plychunk1 = player.bodyChunks[0];
                _plychunk2 = player.bodyChunks[1];
                _plychunkfac = UnityEngine.Random.value;
            }
            return Vector2.Lerp(_plychunk1.pos, _plychunk2.pos, _plychunkfac);
        }
    }

    public BurstNerves(Room room, Creature host, Player player, Vector2 shootVel, bool nervetissue) {
        this.room = room;
        this.host = host;
        this.player = player;
        this.nervetissue = nervetissue;

        // The integer Random.Range excludes its upper bound, so there are 10 to 19 points; Update
        // relies on at least four rows, because it indexes row 3 and the third-last row.
        this.points = new Vector2[UnityEngine.Random.Range(1 * 10, 1 * 20), 4];
        for (int i = 0; i < this.points.GetLength(0); i++) {
            this.points[i, 0] = player.mainBodyChunk.pos + Custom.RNV();
            this.points[i, 1] = player.mainBodyChunk.pos;
            this.points[i, 2] = (shootVel * 0.3f) * UnityEngine.Random.value + Custom.RNV() * UnityEngine.Random.value * 1.5f;
            // Life starts at 2 and loses 1/lifespan each tick, so left alone a point lasts 2 ×
            // lifespan ticks. The exponent 0.3 skews lifespan toward 200, which gives roughly 300
            // to 400 ticks.
            this.points[i, 3] = new Vector2(2, Mathf.Lerp(150, 200, Mathf.Pow(UnityEngine.Random.value, 0.3f)));
        }
    }

    /// <summary>
    /// A segment joins point i to point i - 1 and counts as dead as soon as either end is dead.
    /// Point 0 has no earlier neighbour, so only its own life counts.
    /// </summary>
    float LifeOfSegment(int i) {
        if(i > 0) { 
            return Mathf.Min(this.points[i, 3].x, this.points[i - 1, 3].x);
        }
        return this.points[i, 3].x;
    }

    public override void Update(bool eu) {
        base.Update(eu);

        bool allDead = true;

        for (int j = 0; j < this.points.GetLength(0); j++) {
            this.points[j, 1] = this.points[j, 0];
            this.points[j, 0] += this.points[j, 2];
            // The damping is stronger for faster points: a speed of 1 keeps 0.99 of its velocity,
            // while a speed of 30 keeps 0.8.
            this.points[j, 2] *= Custom.LerpMap(this.points[j, 2].magnitude, 1f, 30f, 0.99f, 0.8f);
            // Lerp clamps, so gravity stays at 0.6 while life is 1 or more and falls toward 0.1 as
            // the segment dies.
            this.points[j, 2].y -= Mathf.Lerp(0.1f, 0.6f, LifeOfSegment(j));
            // Points on dead segments still move and fall, but they skip collision, the
            // constraints and decay, and they no longer keep allDead false.
            if (LifeOfSegment(j) <= 0) {
                continue;
            }

            // Terrain collision is resolved only once a point has entered a solid tile.
            if (this.room.GetTile(this.points[j, 0]).Solid) {
                SharedPhysics.TerrainCollisionData terrainCollisionData = new SharedPhysics.TerrainCollisionData(this.points[j, 0], this.points[j, 1], this.points[j, 2], 1f, default(IntVector2), true);
                terrainCollisionData = SharedPhysics.HorizontalCollision(this.room, terrainCollisionData);
                terrainCollisionData = SharedPhysics.VerticalCollision(this.room, terrainCollisionData);
                this.points[j, 0] = terrainCollisionData.pos;
                this.points[j, 2] = terrainCollisionData.vel;
            }
            if (j > 0) {
                // This keeps neighbours within 6 units of each other. At a distance of 10 the
                // excess is 4, so each point moves 0.6 toward the other and gains 1 unit of
                // velocity toward it.
                if (!Custom.DistLess(this.points[j, 0], this.points[j - 1, 0], 6f)) {
                    Vector2 a = Custom.DirVec(this.points[j, 0], this.points[j - 1, 0]) * (Vector2.Distance(this.points[j, 0], this.points[j - 1, 0]) - 6f);
                    this.points[j, 0] += a * 0.15f;
                    this.points[j, 2] += a * 0.25f;
                    this.points[j - 1, 0] -= a * 0.15f;
                    this.points[j - 1, 2] -= a * 0.25f;
                }
                // If a wall blocks the line between two neighbours, the later point loses an extra
                // 0.2 life per tick, so the strand breaks quickly where it passes through terrain.
                if (!this.room.VisualContact(this.points[j, 0], this.points[j - 1, 0])) {
                    this.points[j, 3].x -= 0.2f;
                }
            }
            // Points j and j - 2 are pushed apart, which stiffens the strand against folding back
            // on itself.
            if(j > 1 && LifeOfSegment(j - 1) > 0) {
                this.points[j, 2] += Custom.DirVec(this.points[j - 2, 0], this.points[j, 0]) * 0.6f;
                this.points[j - 2, 2] -= Custom.DirVec(this.points[j - 2, 0], this.points[j, 0]) * 0.6f;
            }
            this.points[j, 3].x -= 1f / this.points[j, 3].y;
            if (this.points[j, 3].x > 0f) {
                allDead = false;
            }
        }

        // While the head segment lives, the head is held at the attach point with no velocity.
        // Points 1 and 3 are nudged along the rotated offset, so the strand leaves the body in
        // that direction.
        if(LifeOfSegment(0) > 0f) {
            this.points[0, 0] = plychunkpos;
            this.points[0, 2] *= 0f;
            this.points[1, 2] += Custom.DirVec(plychunkpos, plychunkpos + this.randrotation + this.player.mainBodyChunk.Rotation) * 1f;
            this.points[3, 2] += Custom.DirVec(plychunkpos, plychunkpos + this.randrotation + this.player.mainBodyChunk.Rotation) * 0.45f;
            // The head loses a full life point per tick once segment 1 is dead, or once the player
            // is entering a shortcut or has left the room, on top of the normal decay.
            if (LifeOfSegment(1) <= 0f || player.enteringShortCut != null || player.room != room) {
                this.points[0, 3].x--;
            }
        }
        // Same pinning for the tail on the host, which lets go when it is deleted or leaves the
        // room.
        if(LifeOfSegment(this.points.GetLength(0) - 1) > 0f) {
            Vector2 rotationVector = (this.host.mainBodyChunk.Rotation + this.randrotation).normalized;
            this.points[this.points.GetLength(0) - 1, 0] = host.mainBodyChunk.pos;
            this.points[this.points.GetLength(0) - 1, 2] *= 0f;
            this.points[this.points.GetLength(0) - 2, 2] += Custom.DirVec(host.mainBodyChunk.pos, host.mainBodyChunk.pos - rotationVector) * 2f;
            this.points[this.points.GetLength(0) - 3, 2] += Custom.DirVec(host.mainBodyChunk.pos, host.mainBodyChunk.pos - rotationVector) * 0.25f;
            if (host.slatedForDeletetion || host.room != room) {
                this.points[this.points.GetLength(0) - 1, 3].x--;
            }
        }

        // The object is destroyed once no point on a live segment has life left.
        if(allDead) {
            Destroy();
        }
    }

    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) {
        sLeaser.sprites = new FSprite[1];

        // The mesh has one quad of four vertices per point, which matches the k * 4 indexing in
        // DrawSprites; DrawSprites also sets per-vertex colours.
        sLeaser.sprites[0] = TriangleMesh.MakeLongMesh(this.points.GetLength(0), false, true);

        this.AddToContainer(sLeaser, rCam, null);
    }

    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) {
        Vector2 prevPointPos;

        if (LifeOfSegment(0) > 0 && player != null) {
            prevPointPos = Vector2.Lerp(this.plychunkpos + this.player.mainBodyChunk.Rotation - this.randrotation, plychunkpos, timeStacker);
        } else {
            prevPointPos = Vector2.Lerp(points[0, 1], points[0, 0], timeStacker);
        }
        float prevHalfWidth = 0f;
        float prevLife = 1f;
        // Darkness is sampled once, at the starting point, and that result applies to the whole
        // strand.
        bool inDarkness = rCam.room.Darkness(prevPointPos) > 0.2f;

        for (int k = 0; k < this.points.GetLength(0); k++) {
            float t = Mathf.InverseLerp(0f, this.points.GetLength(0) - 1, k);
            float life = this.LifeOfSegment(k);
            if (k < this.points.GetLength(0) - 1) {
                // A drawn point takes the smaller life of its two adjoining segments, so each quad
                // fades when either neighbour dies.
                life = Mathf.Min(life, this.LifeOfSegment(k + 1));
            }


            // InverseLerp clamps, so the width is full for any life of 0.3 or more. A life of 0.15
            // gives a half-width of 0.25.
            float halfWidth = 0.5f * Mathf.InverseLerp(0f, 0.3f, life);
            Vector2 pointPos = Vector2.Lerp(this.points[k, 1], this.points[k, 0], timeStacker);

            // The live ends are drawn at the interpolated attach positions rather than at the
            // simulated points. The tail offset here is not normalized, unlike the one used in
            // Update.
            if (k == 0 && LifeOfSegment(0) > 0) {
                pointPos = prevPointPos;
            } else if(k == this.points.GetLength(0)-1 && LifeOfSegment(k) > 0) {
                Vector2 rotationVector = this.host.mainBodyChunk.Rotation + this.randrotation;
                pointPos = Vector2.Lerp(host.mainBodyChunk.lastPos - rotationVector, host.mainBodyChunk.pos - rotationVector, timeStacker);
            }    

            // The first two vertices sit at the midpoint between the previous point and this one,
            // using the averaged width; the last two sit at this point.
            Vector2 a = Custom.PerpendicularVector(pointPos, prevPointPos);
            ((TriangleMesh)sLeaser.sprites[0]).MoveVertice(k * 4, (prevPointPos + pointPos) / (2f) - a * (halfWidth + prevHalfWidth) * (0.5f) - camPos);
            ((TriangleMesh)sLeaser.sprites[0]).MoveVertice(k * 4 + 1, (prevPointPos + pointPos) / (2f) + a * (halfWidth + prevHalfWidth) * 0.5f - camPos);
            ((TriangleMesh)sLeaser.sprites[0]).MoveVertice(k * 4 + 2, pointPos - a * halfWidth - camPos);
            ((TriangleMesh)sLeaser.sprites[0]).MoveVertice(k * 4 + 3, pointPos + a * halfWidth - camPos);
            // The base colour is amber or red, depending on nervetissue. It is blended toward
            // threadCol, or toward white where water shines, with weight 0.1 + 0.9·t^(0.25 +
            // life): the head (t = 0) gets 0.1 and the tail (t = 1) gets the full thread colour.
            // The result is then faded in from fog by the lower of this life and the previous one.
            Color a2 = Color.Lerp(this.fogColor, Color.Lerp(((this.nervetissue) ? new Color(0.85f, 0.65f, 0f) : new Color(1f, 0f, 0f)), Color.Lerp(this.threadCol, new Color(1f, 1f, 1f), rCam.room.WaterShinyness(pointPos, timeStacker)), 0.1f + 0.9f * Mathf.Pow(t, 0.25f + life)), Mathf.Min(life, prevLife));
            
            if (inDarkness && life > 0) {
                a2 = Color.Lerp(a2, this.blackColor, rCam.room.DarknessOfPoint(rCam, pointPos));
            }
            for (int i = 0; i < 4; i++) {
                ((TriangleMesh)sLeaser.sprites[0]).verticeColors[k * 4 + i] = a2;
            }

            prevPointPos = pointPos;
            prevHalfWidth = halfWidth;
            prevLife = life;
        }

        // The first quad is overwritten to run from fog toward black according to head life;
        // Color.Lerp clamps, so a head life of 1 or more gives plain black.
        for (int j = 0; j < 4; j++) {
            ((TriangleMesh)sLeaser.sprites[0]).verticeColors[j] = Color.Lerp(this.fogColor, this.blackColor, LifeOfSegment(0));
        }
        // The sprites are removed once the object is destroyed or the camera is showing a
        // different room.
        if (this.slatedForDeletetion || this.room != rCam.room) {
            sLeaser.CleanSpritesAndRemove();
        }
    }

	public override void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
	{
		this.blackColor = palette.blackColor;
		this.fogColor = palette.fogColor;
		// The thread colour is 80% fog colour, so the tail blends into the room palette.
		this.threadCol = Color.Lerp(((this.nervetissue) ? new Color(0.88f, 0.6f, 0.45f) : new Color(0.95f, 0.1f, 0.25f)), palette.fogColor, 0.8f);
	}
}
