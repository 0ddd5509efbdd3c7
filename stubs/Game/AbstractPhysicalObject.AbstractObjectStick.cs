// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractPhysicalObject
{
    /// <summary>A link between two abstract objects; it is in both objects' stuckObjects while active.</summary>
    public partial class AbstractObjectStick
    {
        public AbstractPhysicalObject A;
        public AbstractPhysicalObject B;

        public AbstractObjectStick(AbstractPhysicalObject A, AbstractPhysicalObject B)
        {
            this.A = A;
            this.B = B;
            A?.stuckObjects.Add(this);
            B?.stuckObjects.Add(this);
        }

        /// <summary>Takes the stick out of both objects' stuckObjects.</summary>
        public void Deactivate()
        {
            A?.stuckObjects.Remove(this);
            B?.stuckObjects.Remove(this);
        }
    }
}
