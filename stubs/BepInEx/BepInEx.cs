// Stand-in for BepInEx: only the members this plug-in uses; not the real BepInEx.
using System;

namespace BepInEx
{
    /// <summary>Names a plug-in for the loader: its id, name and version.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    /// <summary>The base of a plug-in: the loader creates it and hands it a logger named after it.</summary>
    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new Logging.ManualLogSource(info?.Name ?? GetType().Name);
        }

        public Logging.ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    /// <summary>A named log: each line goes to standard output.</summary>
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName) { SourceName = sourceName; }

        void Log(string level, object data) => Console.WriteLine($"[{level}:{SourceName}] {data}");

        public void LogInfo(object data) => Log("Info", data);
        public void LogError(object data) => Log("Error", data);
    }
}
