// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>A throwable object. Its mode says whether it is free, carried, flying or stuck.</summary>
public partial class Weapon : PlayerCarryableItem, IDrawable, SharedPhysics.IProjectileTracer
{
    public Weapon.Mode mode = Weapon.Mode.Free;
    public Creature thrownBy;
    public Vector2 thrownPos;
    public IntVector2 throwDir;
    public int throwModeFrames;
    public Vector2 rotation;
    /// <summary>A rotation to take on the next update; null for none.</summary>
    public Vector2? setRotation;
    public int floorBounceFrames;
    public BodyChunk meleeHitChunk;
    /// <summary>The speed under which a thrown weapon stops flying.</summary>
    public float exitThrownModeSpeed;

    public Weapon(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject) { }

    protected Weapon() : this(null, null) { }

    /// <summary>Whether the weapon is a heavy one; none is here.</summary>
    public virtual bool HeavyWeapon => false;

    public virtual void ChangeMode(Weapon.Mode newMode)
    {
        mode = newMode;
    }

    /// <summary>The weapon leaves the thrower flying: thrower, start position and direction are kept, the mode becomes Thrown.</summary>
    public virtual void Thrown(Creature thrownBy, Vector2 thrownPos, Vector2? firstFrameTraceFromPos, IntVector2 throwDir, float frc, bool eu)
    {
        this.thrownBy = thrownBy;
        this.thrownPos = thrownPos;
        this.throwDir = throwDir;
        if (firstChunk != null)
        {
            firstChunk.pos = thrownPos;
            firstChunk.lastPos = firstFrameTraceFromPos ?? thrownPos;
        }
        ChangeMode(Weapon.Mode.Thrown);
    }

    /// <summary>The weapon is knocked away: it is free again (its flight is not computed).</summary>
    public virtual void WeaponDeflect(Vector2 inbetweenPos, Vector2 deflectDir, float bounceSpeed)
    {
        ChangeMode(Weapon.Mode.Free);
    }

    /// <summary>Whether the flying weapon may hit the object: anything but its thrower.</summary>
    public virtual bool HitThisObject(PhysicalObject obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Weapon self, PhysicalObject obj) => obj != null && obj != self.thrownBy, this, obj);
}
