// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A blast. What it does to the objects around it is not computed here.</summary>
public partial class Explosion : UpdatableAndDeletable
{
    public Explosion(Room room, PhysicalObject sourceObject, Vector2 pos, int lifeTime, float rad, float force, float damage, float stun, float deafen, Creature killTagHolder, float killTagHolderDmgFactor, float minStun, float backgroundNoise)
    {
    }
}
