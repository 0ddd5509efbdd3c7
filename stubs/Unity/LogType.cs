// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine
{
    /// <summary>The kind of a log message.</summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }
}
