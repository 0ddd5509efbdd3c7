// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine
{
    /// <summary>A keyboard key.</summary>
    public enum KeyCode { None }
}
