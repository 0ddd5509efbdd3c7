// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine
{
    /// <summary>A picture in memory: a grid of colours that can be read and written. Nothing is uploaded or drawn.</summary>
    public partial class Texture2D
    {
        public readonly int width;
        public readonly int height;
        readonly Color[] pixels;

        /// <summary>How many times Apply has been called (the changes "uploaded").</summary>
        public int appliedCount;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>The colour at (x, y); coordinates outside the picture are clamped to its edge.</summary>
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];

        public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;

        /// <summary>Would upload the changed pixels to the GPU; here it only counts the call.</summary>
        public void Apply(bool updateMipmaps) => appliedCount++;

        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
    }
}
