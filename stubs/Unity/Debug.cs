// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.
using System;

namespace UnityEngine
{
    /// <summary>The engine's log: each message goes to standard output.</summary>
    public static partial class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }
}
