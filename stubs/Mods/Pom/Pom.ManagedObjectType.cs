// Stand-in for Pom: only the members this plug-in uses; not the real Pom.
namespace Pom
{
    public partial class Pom
    {
        public partial class ManagedObjectType
        {
        }
    }
}
