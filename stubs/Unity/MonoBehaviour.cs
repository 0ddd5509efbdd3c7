// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.
namespace UnityEngine
{
    /// <summary>A script on a game object; it holds its fields and does nothing else.</summary>
    public class MonoBehaviour
    {
    }
}
