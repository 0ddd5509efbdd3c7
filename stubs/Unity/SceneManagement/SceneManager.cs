// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine.SceneManagement
{
    /// <summary>Empty: present so that the namespace exists in the stand-in assembly (the plug-in imports it).</summary>
    public static partial class SceneManager
    {
    }
}
