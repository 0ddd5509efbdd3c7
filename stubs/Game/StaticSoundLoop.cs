// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class StaticSoundLoop
{
    public Vector2 pos;
    public float volume;
    public float pitch = 1f;

    public void Update() { }
}
