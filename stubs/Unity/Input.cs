// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine
{
    public static partial class Input
    {
    }
}
