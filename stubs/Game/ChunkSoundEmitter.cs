// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The handle of a sound attached to a body chunk. Nothing is played.</summary>
public partial class ChunkSoundEmitter
{
    public SoundID soundId;
    public BodyChunk chunk;
    /// <summary>Whether the sound stops unless refreshed every tick.</summary>
    public bool requireActiveUpkeep;
    public float volume = 1f;
    public float pitch = 1f;
    public bool alive = true;

    public ChunkSoundEmitter(SoundID soundId, BodyChunk chunk)
    {
        this.soundId = soundId;
        this.chunk = chunk;
    }
}
