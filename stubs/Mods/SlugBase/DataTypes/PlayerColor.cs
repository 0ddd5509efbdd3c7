// Stand-in for SlugBase: only the members this plug-in uses; not the real SlugBase.
namespace SlugBase.DataTypes
{
    public partial class PlayerColor
    {
    }
}
