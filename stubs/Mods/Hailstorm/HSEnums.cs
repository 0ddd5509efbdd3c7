// Stand-in for Hailstorm: only the members this plug-in uses; not the real Hailstorm.
namespace Hailstorm
{
    /// <summary>Hailstorm's extensible-enum values.</summary>
    public partial class HSEnums
    {
        public static partial class CreatureType
        {
            public static readonly CreatureTemplate.Type FreezerLizard = new CreatureTemplate.Type("FreezerLizard", true);
        }
    }
}
