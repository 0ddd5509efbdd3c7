// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A drawn-only effect with a position and a speed.</summary>
public partial class CosmeticSprite : UpdatableAndDeletable, IDrawable
{
    public Vector2 pos;
    public Vector2 lastPos;
    public Vector2 vel;

    /// <summary>Moves the sprite by its speed.</summary>
    public override void Update(bool eu)
    {
        base.Update(eu);
        lastPos = pos;
        pos += vel;
    }

    public virtual void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) { }
    public virtual void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) { }
    public virtual void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) { }
    public virtual void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) { }
}
