// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;

/// <summary>
/// An extensible enum: each value has a name and an index; registered values are numbered in
/// the order they are made, per enum type.
/// </summary>
public class ExtEnum<T> : IEquatable<ExtEnum<T>> where T : ExtEnum<T>
{
    static readonly List<string> entries = new List<string>();

    public readonly string value;
    public readonly int index;

    public ExtEnum(string value, bool register = false)
    {
        this.value = value;
        int i = entries.IndexOf(value);
        if (i < 0 && register)
        {
            entries.Add(value);
            i = entries.Count - 1;
        }
        index = i;
    }

    public int Index => index;

    public override string ToString() => value;

    public bool Equals(ExtEnum<T> other) => other is not null && other.value == value;

    public override bool Equals(object obj) => obj is ExtEnum<T> other && Equals(other);

    public override int GetHashCode() => value == null ? 0 : value.GetHashCode();

    public static bool operator ==(ExtEnum<T> a, ExtEnum<T> b) => a is null ? b is null : a.Equals(b);

    public static bool operator !=(ExtEnum<T> a, ExtEnum<T> b) => !(a == b);
}
