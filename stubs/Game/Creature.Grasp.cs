// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Creature : PhysicalObject
{
    /// <summary>One creature holding one chunk of an object with one of its hands.</summary>
    public partial class Grasp
    {
        public Creature grabber;
        public PhysicalObject grabbed;
        public int graspUsed;
        public int chunkGrabbed;
        public Creature.Grasp.Shareability shareability;
        public float dominance;
        public bool pacifying;
        /// <summary>Set once the grasp is released.</summary>
        public bool discontinued;

        public Grasp(Creature grabber, PhysicalObject grabbed, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool pacifying)
        {
            this.grabber = grabber;
            this.grabbed = grabbed;
            this.graspUsed = graspUsed;
            this.chunkGrabbed = chunkGrabbed;
            this.shareability = shareability;
            this.dominance = dominance;
            this.pacifying = pacifying;
        }

        public BodyChunk grabbedChunk => grabbed == null || chunkGrabbed < 0 || chunkGrabbed >= grabbed.bodyChunks.Length ? null : grabbed.bodyChunks[chunkGrabbed];

        /// <summary>Ends the grasp: it leaves the grabber's grasps[] and the object's grabbedBy.</summary>
        public virtual void Release() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Grasp self) => { self.PlainRelease(); }, this);

        void PlainRelease()
        {
            if (grabbed != null)
            {
                grabbed.grabbedBy.Remove(this);
            }
            if (grabber != null && graspUsed >= 0 && graspUsed < grabber.grasps.Length && grabber.grasps[graspUsed] == this)
            {
                grabber.grasps[graspUsed] = null;
                if (grabber.abstractCreature != null && grabbed != null)
                {
                    // The grasp's abstract grip stick ends with it.
                    foreach (AbstractPhysicalObject.AbstractObjectStick stick in grabber.abstractCreature.stuckObjects.ToArray())
                    {
                        if (stick is AbstractPhysicalObject.CreatureGripStick grip && grip.A == grabber.abstractCreature && grip.B == grabbed.abstractPhysicalObject && grip.grasp == graspUsed)
                        {
                            grip.Deactivate();
                        }
                    }
                }
            }
            discontinued = true;
        }
    }
}
