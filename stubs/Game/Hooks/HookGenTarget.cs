// Stand-in for the host game's generated hook classes: only the members this plug-in uses; not the real game.
using System;
using System.Linq;
using System.Reflection;

/// <summary>Finds the stand-in member that a generated On. or IL. hook names.</summary>
internal static class HookGenTarget
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

    public static MethodBase Find(Type type, string name, Type origType, bool isStatic)
    {
        var origParams = origType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).Skip(isStatic ? 0 : 1).ToArray();
        var candidates = name == "ctor" ? type.GetConstructors(All).Cast<MethodBase>() : type.GetMethods(All).Where(m => m.Name == name);
        return candidates.FirstOrDefault(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(origParams))
            ?? throw new MissingMethodException(type.FullName, name);
    }

    public static MethodBase Find(Type type, string name) =>
        (name == "ctor" ? type.GetConstructors(All).Cast<MethodBase>() : type.GetMethods(All).Where(m => m.Name == name)).FirstOrDefault()
        ?? throw new MissingMethodException(type.FullName, name);
}
