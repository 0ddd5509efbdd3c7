// Stand-in for Pom: only the members this plug-in uses; not the real Pom.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

namespace Pom
{
    public partial class Pom
    {
        /// <summary>A kind of placed object that Pom manages.</summary>
        public partial class ManagedObjectType
        {
            /// <summary>Makes the room object for a placed object (plain: none). Reached through the hook registry.</summary>
            public UpdatableAndDeletable MakeObject(PlacedObject placedObject, Room room) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ManagedObjectType self, PlacedObject placedObject, Room room) => (UpdatableAndDeletable)null, this, placedObject, room);
        }
    }
}
