// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Lizard : AirBreatherCreature
{
    public partial class MovementAnimation
    {
        public virtual void Update(float speedFac) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MovementAnimation self, float speedFac) => { }, this, speedFac);

        public Lizard parent;
        public MovementConnection connection;
        public int step;
        public int totalSteps;
        public float friction;
        public float speed;
        public bool finished;
        public List<BodyPartDestination> destinations = new List<BodyPartDestination>();

        public MovementAnimation(Lizard parent, MovementConnection connection, int step, float friction, float speed)
        {
            this.parent = parent;
            this.connection = connection;
            this.step = step;
            this.friction = friction;
            this.speed = speed;
        }
    }

    /// <summary>Called when a movement animation is over: the lizard no longer runs one.</summary>
    public virtual void MovementAnimationEnded(MovementConnection connection, bool success)
    {
        movementAnimation = null;
    }
}
