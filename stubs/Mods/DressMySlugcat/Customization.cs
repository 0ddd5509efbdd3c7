// Stand-in for DressMySlugcat: only the members this plug-in uses; not the real DressMySlugcat.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DressMySlugcat
{
    /// <summary>A player's sprite customization.</summary>
    public partial class Customization
    {
        static readonly ConditionalWeakTable<Player, Customization> byPlayer = new ConditionalWeakTable<Player, Customization>();

        /// <summary>The custom sprites chosen for the player; empty when none are chosen.</summary>
        public List<CustomSprite> CustomSprites = new List<CustomSprite>();

        /// <summary>The player's customization; when there is none, a new one with no sprites (kept only when create is true).</summary>
        public static Customization For(Player player, bool create)
        {
            if (player == null) return null;
            if (byPlayer.TryGetValue(player, out var customization)) return customization;
            customization = new Customization();
            if (!create) return customization;
            byPlayer.Add(player, customization);
            return customization;
        }
    }
}
