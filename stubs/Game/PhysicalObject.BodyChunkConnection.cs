// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class PhysicalObject : UpdatableAndDeletable
{
    /// <summary>A link that keeps two body chunks at a distance.</summary>
    public partial class BodyChunkConnection
    {
        public BodyChunk chunk1;
        public BodyChunk chunk2;
        public float distance;
        public float elasticity;
        public PhysicalObject.BodyChunkConnection.Type type;
        public bool active = true;

        public partial class Type : ExtEnum<PhysicalObject.BodyChunkConnection.Type>
        {
            public Type(string value, bool register = false) : base(value, register) { }

            public static readonly PhysicalObject.BodyChunkConnection.Type Normal = new PhysicalObject.BodyChunkConnection.Type("Normal", true);
            public static readonly PhysicalObject.BodyChunkConnection.Type Pull = new PhysicalObject.BodyChunkConnection.Type("Pull", true);
        }
    }
}
