/*
 * Holds per-creature parasite state and the small types built around it. ParasiteVariables derives
 * values from its wrapped abstract creature: food limits from the food meter, a malnourishment
 * threshold scaled by body size, a sickness fraction, and which mask seed a vulture shows. Its
 * nested helpers keep remembered creatures as id-and-cycle pairs that round-trip through text, and
 * animate an object being drawn into a consumer's head until it is flagged for deletion.
 * CreatureExposure spreads a subject's mask seed to watching vulture AIs. The remaining classes
 * hold a fake grasp, a carry stick and saved creature fields, and the delegate types declare
 * signatures that take the hooked game object first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using RWCustom;
using static QuasaRen.Main;
using MonoMod.RuntimeDetour;
using LineOfSight;
using Pom;
using System.Runtime.CompilerServices;

using Random = UnityEngine.Random;
using SBCameraScroll;

using static Expedition.ExpeditionGame;
using Expedition;
using Hailstorm;
using System.Text.RegularExpressions;
using BepInEx;
using Menu.Remix.MixedUI;

namespace QuasaRen
{
    public partial class Main : BaseUnityPlugin
    {
        public partial class ParasiteVariables
        {
            /// <summary>
            /// Null while the creature is not realized, so callers must check it before reading a
            /// chunk position.
            /// </summary>
            public BodyChunk vineChunk
            {
                get
                {
                    if (creature.realizedCreature == null)
                    {
                        return null;
                    }
                    return creature.realizedCreature.mainBodyChunk;
                }
            }


            public float maxhealth
            {
                get
                {
                    return 1f;
                }
            }

            public int maxFood
            {

                get
                {
                    // Index 0 of the food meter limits is read as the maximum, and index 1 below
                    // as the amount to hibernate; both read 0 while the creature is not realized.
                    return (creature.realizedCreature != null) ? Extensions.getFoodMeterLimits(creature.realizedCreature)[0] : 0;
                }
            }
            public int foodToHibernate
            {
                get
                {
                    return (creature.realizedCreature != null) ? Extensions.getFoodMeterLimits(creature.realizedCreature)[1] : 0;
                }
            }
            /// <summary>
            /// The getter returns the stored value even for an abstract creature. The setter
            /// ignores writes while unrealized, when maxFood would be 0, and otherwise clamps:
            /// setting 9 with a limit of 7 stores 7, and setting -2 stores 0.
            /// </summary>
            public int food
            {
                get
                {

                    return storedFood;
                }
                set
                {
                    if (creature.realizedCreature == null)
                    {
                        return;
                    }
                    storedFood = Mathf.Clamp(value, 0, maxFood);
                }
            }

            public int maxmalnourish
            {
                get
                {
                    // Halfway between 1 and body size, truncated toward zero: body size 3 gives 2,
                    // while body size 0.5 gives (int)0.75 = 0, so Malnourished is then true for
                    // any malnourished value of 0 or more.
                    return (int)Mathf.Lerp(1, creature.creatureTemplate.bodySize, 0.5f);
                }
            }

            public bool Malnourished
            {
                get
                {
                    return malnourished >= maxmalnourish;
                }

            }
            public float malnourishedFac
            {
                get
                {
                    // 0 with no malnourishment and 1 at the threshold; InverseLerp clamps, so a
                    // value past the threshold still gives 1.
                    return Mathf.InverseLerp(0, maxmalnourish, malnourished);
                }
            }

            public float sickfac
            {
                get
                {
                    // Climbs linearly and reaches 1 at a sicktime of 3, then stays there; a
                    // sicktime of 1 gives about 0.33.
                    return Mathf.Clamp01(sicktime / 3f);
                }
            }

            public int maskID
            {
                get
                {
                    // -1 means no mask: the creature is not a vulture, is a Miros vulture, or has
                    // a VultureState whose mask flag is false. Any other vulture shows the seed of
                    // its own ID, unless an override mask is set and the removed mask was not
                    // used, in which case the stored override seed is returned.
                    if ((!creature.creatureTemplate.IsVulture || creature.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.MirosVulture) ||
                        (creature.state is Vulture.VultureState 
                        && !(creature.state as Vulture.VultureState).mask))
                    {
                        return -1;
                    }

                    if (!vultureOverrideMask || vultureUsedRemovedMask)
                    {
                        return creature.ID.RandomSeed;
                    }
                    else
                    {
                        return vultureMaskColorSeed;
                    }
                }
            }


            public bool maskIsKing
            {
                get
                {
                    // An override king mask wins first; otherwise only a realized king vulture
                    // counts, so an abstract vulture reads false here.
                    if (vultureOverrideMask && vultureMaskKing)
                    {
                        return true;
                    }

                    return creature.realizedCreature != null && creature.realizedCreature is Vulture && (creature.realizedCreature as Vulture).IsKing;
                }

            }

            /// <summary>
            /// Calls Extensions.vars on controllerabstract on every read; ctrledvars below does the
            /// same for controlling.
            /// </summary>
            public Main.ParasiteVariables ctrlervars
            {
                get
                {
                    return Extensions.vars(controllerabstract);
                }
            }



            public Main.ParasiteVariables ctrledvars
            {
                get
                {
                    return Extensions.vars(controlling);
                }
            }

            public Creature ctrledreal
            {
                get
                {

                    // Requires controlling to be set; returns null while the controlled creature
                    // is not realized.
                    return controlling.realizedCreature;
                }
            }







            /// <summary>
            /// Ends carrying for the given slot. It deactivates the CreatureCarryingPlayer stick on
            /// the creature whose B end is the carried creature, calls ChangeOverlapCreature on
            /// that pair, and then clears both the back-link and the slot. With nothing carried it
            /// returns at once.
            /// </summary>
            public void DropSlugcatOnBack(Creature creature, int index)
            {
                if (carrying.ItemCount() == 0)
                {
                    return;
                }
                foreach (AbstractPhysicalObject.AbstractObjectStick stickObj in creature.abstractCreature.stuckObjects)
                { 
                    if (stickObj is CreatureCarryingPlayer && stickObj.B == carrying[index].abstractCreature)
                    {
                        stickObj.Deactivate();
                        // Only the first matching stick is deactivated.
                        break;
                    }


                }

                creature.ChangeOverlapCreature( carrying[index], true);
                carrying[index].vars().carrier = null;
                // The back-link is cleared through the slot before the slot is nulled; swapping
                // these two lines would read a null entry.
                carrying[index] = null;
            }

            /// <summary>
            /// Pairs a creature id with a flag for whether the order persists.
            /// </summary>
            private struct AttackThisCreature
            {
                public int id;
                public bool persist;

                public AttackThisCreature(int id, bool persist)
                {
                    this.id = id;
                    this.persist = persist;
                }
            }


            /// <summary>
            /// Records a creature id with the cycle it was last noted in. Because this is a struct,
            /// calling Refresh on a copy taken from a collection leaves the stored entry unchanged.
            /// </summary>
            public struct RememberedParasiticCreature
            {
                public int id;
                public int cycle;

                public RememberedParasiticCreature(int id, int cycle)
                {
                    this.id = id;
                    this.cycle = cycle;
                }

                public int LifeTime(int curcycle)
                {
                    return curcycle - cycle;
                }
                public void Refresh(int newcycle)
                {
                    cycle = newcycle;
                }

                public bool Expired(int curcycle)
                {
                    // The limit is strictly more than 7 cycles: an entry noted at cycle 10 is
                    // still kept at cycle 17 and expires at 18.
                    return LifeTime(curcycle) > 7;
                }
                public override string ToString()
                {
                    // The text form is the id, the separator, then the cycle, for example
                    // 42<rparac>5; FromString reverses it.
                    return id + "<rparac>" + cycle;
                }

                public static bool FromString(string data, out RememberedParasiticCreature? remembered)
                {
                    // The pattern holds no regex metacharacters, so this is a literal split.
                    // Success needs exactly two parts that both parse as integers: "42<rparac>5"
                    // succeeds, while "42<rparac>" (an empty second part) or two separators fail
                    // and set remembered to null.
                    var split = Regex.Split(data, "<rparac>");
                    if (split.Length == 2 && int.TryParse(split[0], out var id) && int.TryParse(split[1], out var cycle))
                    {
                        remembered = new RememberedParasiticCreature(id, cycle);
                        return true;
                    }
                    remembered = null;
                    return false;
                }
            }


            /// <summary>
            /// Pulls obj into the consumer's head a little on each Update call; Update returns true
            /// once absorption is complete.
            /// </summary>
            public class SwallowedObject
            {
                public PhysicalObject obj;
                public float progress = 0;
                public float distance;
                public Creature consumer;
                
                public SwallowedObject(Creature consumer, PhysicalObject obj, float distance)
                {
                    this.obj = obj;
                    this.consumer = consumer;
                    // Only half the starting distance becomes the pull radius, so 60 gives a
                    // radius of 30 that shrinks to 0 as progress nears 1.
                    this.distance = distance / 2;
                }

                public bool Update(bool eu)
                {

                    BodyChunk head = consumer.getHead();
                    // Completion happens on the call after progress reaches 1: the object is
                    // flagged for deletion and true is returned without moving it further. At
                    // 0.0125 per call this takes roughly 80 calls.
                    if (progress >= 1)
                    {
                        //creature absorbed
                        if (!obj.slatedForDeletetion)
                        {
                            obj.slatedForDeletetion = true;
                        }
                        return true;
                    }
                    // Collision layer 0 and the render layer move are reapplied on every call, not
                    // only the first.
                    if (obj.collisionLayer != 0)
                    {
                        obj.ChangeCollisionLayer(0);
                    }
                    obj.moveRenderLayers(true);

                    // With MMF active, a creature being swallowed has its shortcut entry cleared
                    // on every call.
                    if (ModManager.MMF && obj is Creature)
                    {
                        (obj as Creature).enteringShortCut = null;
                    }

                    float lastProgress = progress;
                    progress += 0.0125f;
                    // Comparing progress before and after the step makes this run once, at about
                    // the 40th call. A creature dies at that point, and every chunk connection
                    // becomes Pull.
                    if (lastProgress <= .5f && progress > .5f)
                    {
                        if (obj is Creature)
                        {
                            (obj as Creature).Die();
                        }
                        for (int j = 0; j < obj.bodyChunkConnections.Length; j++)
                        {
                            obj.bodyChunkConnections[j].type = PhysicalObject.BodyChunkConnection.Type.Pull;
                        }
                    }
                    // The radius shrinks linearly: a radius of 30 allows 15 at progress 0.5 and 0
                    // at progress 1.
                    float allowedDist = distance * (1 - progress);


                    for (int i = 0; i < obj.bodyChunks.Length; i++)
                    {
                        obj.bodyChunks[i].vel *= (1 - progress);
                        // Each chunk is blended toward the point on the shrinking circle that lies
                        // in its current direction from the head. Its velocity is damped by the
                        // same factor, so motion fades as progress grows.
                        Vector2 ideal = Vector2.Lerp(obj.bodyChunks[i].pos, head.pos + Custom.DirVec(head.pos, obj.bodyChunks[i].pos) * allowedDist, progress);
                        // The clamp is a hard limit. Even if the blend leaves a chunk outside the
                        // radius, the chunk is placed no farther than allowedDist from the head.
                        ideal = Vector2.ClampMagnitude(ideal - head.pos, allowedDist) + head.pos;
                        obj.bodyChunks[i].MoveFromOutsideMyUpdate(eu, ideal);
                    }
                    if (obj.graphicsModule != null && obj.graphicsModule.bodyParts != null)
                    {
                        for (int i = 0; i < obj.graphicsModule.bodyParts.Length; i++)
                        {
                            obj.graphicsModule.bodyParts[i].vel *= (1 - progress);
                            // Graphic body parts skip the radius limit and are lerped straight
                            // toward the head.
                            obj.graphicsModule.bodyParts[i].pos = Vector2.Lerp(obj.graphicsModule.bodyParts[i].pos, head.pos, progress);
                        }
                    }
                    return false;
                }
            }
        }


        /// <summary>
        /// A grasp built with no grabber or grabbed object and marked discontinued from the start.
        /// SimulateGrasp fills it in, and Release passes through to the owner's real grasp on the
        /// same object.
        /// </summary>
        public class FakeCreatureGrasp : Creature.Grasp
        {
            public AbstractCreature owner;

            public FakeCreatureGrasp(AbstractCreature owner) : base(null, null, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, pacifying: false)
            {
                discontinued = true;
                this.owner = owner;
            }
            public void Release()
            {
                CustomLog("RELEASE FAKE GRASP");
                // Does nothing while the owner is not realized; otherwise it releases only the
                // first real grasp holding the same object, if one exists.
                if (owner.realizedCreature == null)
                {
                    return;
                }

                Creature.Grasp realgrasp = null;
                foreach (Creature.Grasp grasp in owner.realizedCreature.grasps)
                {
                    if (grasp != null && grasp.grabbed == grabbed)
                    {
                        realgrasp = grasp;
                        break;
                    }
                }
                if (realgrasp != null)
                {
                    realgrasp.Release();
                }
            }

            /// <summary>
            /// Points the grasp from A to B's first chunk using slot 0 and returns this same
            /// instance, so a single fake grasp can be refilled; B must not be null.
            /// </summary>
            public FakeCreatureGrasp SimulateGrasp(Creature A, PhysicalObject B)
            {
                this.grabber = A;
                this.grabbed = B;
                this.chunkGrabbed = B.firstChunk.index;
                this.graspUsed = 0;
                return this;
            }
        }




        public class CreatureSpawnedFromParasite
        {
            public AbstractCreature creature;
            public SavedCreatureData fromdata;

            public CreatureSpawnedFromParasite(AbstractCreature creature, SavedCreatureData fromdata)
            {
                this.creature = creature;
                this.fromdata = fromdata;
            }
        }
        /// <summary>
        /// Tracks whether a subject's mask has been exposed. Once it is, every vulture AI in the
        /// room that tracks the subject with visual contact adds the subject's mask seed to its
        /// seen masks.
        /// </summary>
        public class CreatureExposure
        {
            public AbstractCreature subjectcreature;
            public bool exposed = false;

            public CreatureExposure(AbstractCreature creature, bool alwaysexposed)
            {
                subjectcreature = creature;
            }

            public bool isExposed(AbstractCreature self)
            {
                // True only when exposed and the asking creature has already seen the subject's
                // current mask seed, so a new mask seed reads as unexposed to that viewer.
                if (!exposed)
                {
                    return false;
                }
                if (self.vars().vultureSeenMasks.Contains(subjectcreature.vars().maskID))
                {
                    return true;
                }
                return false;
            }

            public override string ToString()
            {
                if (!exposed)
                {
                    return "";
                }
                return ("Exposed<cC>True<cB>");
            }
            public void maskChanged(AbstractRoom room)
            {
                if (!exposed)
                {
                    return;
                }
                foreach (AbstractCreature creature in room.creatures)
                {
                    if (creature.abstractAI != null && creature.abstractAI.RealAI != null && creature.abstractAI.RealAI is VultureAI
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false) != null
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false).VisualContact)
                    {
                        creature.vars().vultureSeenMasks.Add(subjectcreature.vars().maskID); 
                    }
                }
            }
            public void creatureAttacked(AbstractRoom room, AbstractCreature attacked)
            {
                // The attacked creature must have a vulture state with its mask on. Health below
                // 0.825 sets exposure (0.8 exposes, 0.9 does not), and this method never clears
                // it. The seen-mask spread then runs as in maskChanged.
                if(!(attacked.state as Vulture.VultureState).mask)
                {
                    return;
                }
                if (attacked.state is Vulture.VultureState && attacked.state is HealthState && (attacked.state as HealthState).health < 0.825f)
                {
                    exposed = true;
                }
                if (!exposed)
                {
                    return;
                }
                foreach (AbstractCreature creature in room.creatures)
                {
                    if (creature.abstractAI != null && creature.abstractAI.RealAI != null && creature.abstractAI.RealAI is VultureAI
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false) != null
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false).VisualContact)
                    {
                        creature.vars().vultureSeenMasks.Add(subjectcreature.vars().maskID);
                    }
                }

            }
            /// <summary>
            /// Runs the same spread as maskChanged without changing the exposure state.
            /// </summary>
            public void subjectAttacked(AbstractRoom room)
            {
                if (!exposed)
                {
                    return;
                }
                foreach (AbstractCreature creature in room.creatures)
                {
                    if (creature.abstractAI != null && creature.abstractAI.RealAI != null && creature.abstractAI.RealAI is VultureAI
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false) != null
                        && creature.abstractAI.RealAI.tracker.RepresentationForCreature(subjectcreature, false).VisualContact)
                    {
                        creature.vars().vultureSeenMasks.Add(subjectcreature.vars().maskID);
                    }
                }


            }

        }
        /// <summary>
        /// A stick whose A end is the carrier and whose B end is the carried creature;
        /// DropSlugcatOnBack finds it by matching B.
        /// </summary>
        public class CreatureCarryingPlayer : AbstractPhysicalObject.AbstractObjectStick
        {
            public CreatureCarryingPlayer(AbstractCreature creature, AbstractCreature player) : base(creature, player)
            {
            }

            public AbstractCreature creature
            {
                get
                {
                    return A as AbstractCreature;
                }
            }
            public AbstractCreature player
            {
                get
                {
                    return B as AbstractCreature;
                }
            }
        }

        /// <summary>
        /// A plain record of a creature's saved fields; used starts false and is not set by the
        /// constructor.
        /// </summary>
        public class SavedCreatureData
        {
            public string template;
            public WorldCoordinate startpos;
            public int entityid;
            public int room;
            public bool used = false;
            public int controlledbyplayernum;
            public int meatleft;
            public int cyclesincecontrol;
            public bool revived;
            public bool sick;
            public int sicktime;
            public string regionname;
            public string[] savedcreaturedata;
            public string savedmaincreaturedata;

            public SavedCreatureData(string template, WorldCoordinate startpos, int entityid, int room, int controlledbyplayernum, int meatleft, bool revived, string regionname, int cyclesincecontrol, bool sick, int sicktime, string[] savedcreaturedata, string savedmaincreaturedata)
            {
                this.template = template;
                this.startpos = startpos;
                this.entityid = entityid;
                this.room = room;
                this.controlledbyplayernum = controlledbyplayernum;
                this.meatleft = meatleft;
                this.revived = revived;
                this.regionname = regionname;
                this.cyclesincecontrol = cyclesincecontrol;
                this.sick = sick;
                this.sicktime = sicktime;
                this.savedcreaturedata = savedcreaturedata;
                this.savedmaincreaturedata = savedmaincreaturedata;
            }
        }

        /// <summary>
        /// Each delegate takes the hooked instance or game first, followed by the rest of the
        /// matching method's parameters.
        /// </summary>
        public delegate int orig_Karma(Player self);
        public delegate bool orig_RevealMap(Player self);
        public delegate bool orig_MapDiscoveryActive(Player self);

        public delegate System.Collections.Generic.List<AbstractCreature> orig_PlayersToProgressOrWin(RainWorldGame self);

        public delegate Player orig_getRealizedPlayerFollowedByCamera(RainWorldGame game);

        public delegate UnityEngine.Vector2 orig_DangerPos(Creature self);

        public delegate Creature.Grasp[] orig_getGrasps(Creature self);

        public delegate float orig_getHypothermia(Creature self);


        public delegate void orig_camScrollAddFadeTransition(RoomCamera room_camera);

        public delegate bool orig_safariControlled(Creature self);

        public delegate int orig_slugPupMaxCount(StoryGameSession self);

        public delegate bool orig_HailStormWantsToSpit(Hailstorm.ColdLizard liz, Tracker.CreatureRepresentation mostAttractivePrey);

        public delegate bool orig_MeetRequirement(RegionGate self);

        public delegate void orig_LOSControllerUpdate(LineOfSight.LOSController self);

        public delegate bool orig_VisualContact(Tracker.CreatureRepresentation self);

        public delegate bool orig_IsControlPointing(Scavenger self);

        public delegate int orig_VultureTotalSprites(VultureGraphics self);
        public delegate float orig_CurrentThreat(ThreatTracker.ThreatCreature self);

        public delegate bool VultureChargingSnap_orig(Vulture self);

        public delegate bool VultureSnapping_orig(Vulture self);
        public delegate UpdatableAndDeletable orig_POMMakeObject(Pom.Pom.ManagedObjectType self, PlacedObject placedObject, Room room);

        public delegate bool orig_ShowEggs(EggBugGraphics self);
    }
}
