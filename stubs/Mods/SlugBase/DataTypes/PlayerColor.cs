// Stand-in for SlugBase: only the members this plug-in uses; not the real SlugBase.
using UnityEngine;

namespace SlugBase.DataTypes
{
    /// <summary>A named colour of a SlugBase character.</summary>
    public partial class PlayerColor
    {
        /// <summary>The player's colour with that name (plain: no colour, default; no SlugBase character data exists here).</summary>
        public static Color GetCustomColor(PlayerGraphics graphics, string name) => default(Color);
    }
}
