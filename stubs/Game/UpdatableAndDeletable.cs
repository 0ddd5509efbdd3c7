// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class UpdatableAndDeletable
{
    public virtual void Update(bool eu) { }
    public virtual void Destroy() { }
}
