// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class SeedCob : PhysicalObject, IDrawable
{
    public SeedCob.AbstractSeedCob AbstractCob => abstractPhysicalObject as SeedCob.AbstractSeedCob;

    /// <summary>A cob on its stalk: two body chunks, the cob's head and its base.</summary>
    public SeedCob(AbstractPhysicalObject abstractPhysicalObject) : base(abstractPhysicalObject)
    {
        bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 3f, 0.1f), new BodyChunk(this, 1, default(Vector2), 3f, 0.1f) };
    }

    /// <summary>A seed cob while abstract: whether it has opened and whether it is used up.</summary>
    public partial class AbstractSeedCob : AbstractPhysicalObject
    {
        public bool dead;
        public bool opened;

        public AbstractSeedCob(World world, PhysicalObject realizedObject, WorldCoordinate pos, EntityID ID, bool dead, bool opened) : base(world, AbstractPhysicalObject.AbstractObjectType.SeedCob, realizedObject, pos, ID)
        {
            this.dead = dead;
            this.opened = opened;
        }

        public override void Realize()
        {
            if (realizedObject == null) realizedObject = new SeedCob(this);
        }
    }
}
