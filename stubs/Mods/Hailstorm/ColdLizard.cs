// Stand-in for Hailstorm: only the members this plug-in uses; not the real Hailstorm.
namespace Hailstorm
{
    public partial class ColdLizard
    {
    }
}
