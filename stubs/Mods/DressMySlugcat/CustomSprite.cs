// Stand-in for DressMySlugcat: only the members this plug-in uses; not the real DressMySlugcat.
namespace DressMySlugcat
{
    /// <summary>One customized sprite of a player (only counted by the plug-in).</summary>
    public partial class CustomSprite
    {
    }
}
