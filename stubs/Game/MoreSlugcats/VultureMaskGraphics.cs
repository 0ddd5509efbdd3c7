// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace MoreSlugcats
{
    /// <summary>Draws a vulture mask, on its own or worn by a creature. Drawing is not done here.</summary>
    public partial class VultureMaskGraphics
    {
        public PhysicalObject attachedTo;
        public VultureMask.MaskType maskType;
        public int firstSprite;
        public string overrideSprite;
        public float fallOffVultureMode = -1f;
        public Vector2? overrideAnchorVector;
        public Vector2? overrideDrawVector;
        public HSLColor ColorA;
        public HSLColor ColorB;

        public VultureMaskGraphics(PhysicalObject attached, VultureMask.MaskType type, int firstSprite, string overrideSprite)
        {
            attachedTo = attached;
            maskType = type;
            this.firstSprite = firstSprite;
            this.overrideSprite = overrideSprite;
        }

        /// <summary>Picks the mask's colours from the seed: colour generation is not computed here.</summary>
        public void GenerateColor(int colorSeed)
        {
        }

        public void Update()
        {
        }

        public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
        {
        }

        public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
        }

        public void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
        {
        }

        public void SetVisible(RoomCamera.SpriteLeaser sLeaser, bool visible)
        {
        }
    }
}
