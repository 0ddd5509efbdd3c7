// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>An object placed in a room by the level editor: its type and position.</summary>
public partial class PlacedObject
{
    public Type type;
    public Vector2 pos;

    public PlacedObject(Type type, Vector2 pos)
    {
        this.type = type;
        this.pos = pos;
    }

    public partial class Type : ExtEnum<Type>
    {
        public Type(string value, bool register = false) : base(value, register) { }
    }
}
