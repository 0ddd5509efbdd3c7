using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RWCustom;
using BepInEx;
using UnityEngine;
using Random = UnityEngine.Random;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using MonoMod.RuntimeDetour;
using IL;
using On;
using Mono;
using Pom;

namespace QuasaRen
{
    public partial class Main : BaseUnityPlugin
    {
        public partial class ParasiteVariables
        {
            /// <summary>
            /// chance is rolled separately for each watcher, so the default of 1 passes nearly
            /// every roll and 0.33 passes about one watcher in three.
            /// </summary>
            public void ParasiticReveal(Creature self, Room room, float chance = 1f)
            {
                // A creature outside any room has no watchers, so nothing is revealed.
                if (room == null)
                {
                    return;
                }
                foreach (AbstractCreature critter in room.abstractRoom.creatures)
                {
                    Creature realizedcrit = critter.realizedCreature;
                    // Creatures listed in the abstract room but realized somewhere else cannot see
                    // the subject, so only those physically in this room are considered.
                    if (realizedcrit != null && realizedcrit.room == room )
                    {
                        // The watcher needs a live AI with a tracker that already represents the
                        // subject with visual contact. Watchers that already know, including those
                        // for whom KnowsItsParasite is true for other reasons, are skipped, which
                        // keeps a repeat reveal from adding duplicate records.
                        if (Random.value < chance && critter.abstractAI != null && critter.abstractAI.RealAI != null && critter.abstractAI.RealAI.tracker != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false) != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false).VisualContact && !critter.vars().KnowsItsParasite(self.abstractCreature))
                        {
                            // Forcing the notice makes the watcher react at once instead of
                            // waiting for its own perception.
                            critter.abstractAI.RealAI.tracker.CreatureNoticed(self.abstractCreature);
                            // Only the ID number and the current cycle are stored, which lets
                            // RefreshThisParasiticCreature later update the cycle stamp. Outside a
                            // story session the stamp is always 0.
                            critter.vars().knownparasitizedcreatures.Add(new RememberedParasiticCreature(self.abstractCreature.ID.number, storysession ? game.GetStorySession.saveState.cycleNumber : 0));
                        }
                    }
                }
            }

            /// <summary>
            /// Same reveal as ParasiticReveal, but only elite scavengers can be watchers, and there
            /// is no chance roll.
            /// </summary>
            public void ParasiticBleed(Creature self, Room room)
            {
                if (room == null)
                {
                    return;
                }
                foreach (AbstractCreature critter in room.abstractRoom.creatures)
                {
                    Creature realizedcrit = critter.realizedCreature;
                    // The Elite flag is read after the Scavenger type test, so other creature
                    // types never reach the cast.
                    if (realizedcrit != null && realizedcrit.room == room && realizedcrit is Scavenger && (realizedcrit as Scavenger).Elite)
                    {
                        if (critter.abstractAI != null && critter.abstractAI.RealAI != null && critter.abstractAI.RealAI.tracker != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false) != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false).VisualContact && !critter.vars().KnowsItsParasite(self.abstractCreature))
                        {
                            critter.abstractAI.RealAI.tracker.CreatureNoticed(self.abstractCreature);
                            critter.vars().knownparasitizedcreatures.Add(new RememberedParasiticCreature(self.abstractCreature.ID.number, storysession ? game.GetStorySession.saveState.cycleNumber : 0));
                        }
                    }
                }
            }

            /// <summary>
            /// A reveal triggered by dropping item, limited to watchers with a ScavengerAI that
            /// would care about the item.
            /// </summary>
            public void ParasiticDroppedItem(Creature self, Room room, PhysicalObject item)
            {
                if (room == null)
                {
                    return;
                }
                foreach (AbstractCreature critter in room.abstractRoom.creatures)
                {
                    Creature realizedcrit = critter.realizedCreature;
                    if (realizedcrit != null && realizedcrit.room == room)
                    {
                        // The item counts if it is a scavenger body, or if the watcher's
                        // CollectScore gives it a positive score. Items a scavenger values at zero
                        // reveal nothing.
                        if (critter.abstractAI != null && critter.abstractAI.RealAI != null && critter.abstractAI.RealAI.tracker != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false) != null && critter.abstractAI.RealAI.tracker.RepresentationForCreature(self.abstractCreature, false).VisualContact && !critter.vars().KnowsItsParasite(self.abstractCreature) && critter.abstractAI.RealAI is ScavengerAI && (item is Scavenger || ((critter.abstractAI.RealAI as ScavengerAI)).CollectScore(item, false) > 0))
                        {
                            critter.abstractAI.RealAI.tracker.CreatureNoticed(self.abstractCreature);
                            critter.vars().knownparasitizedcreatures.Add(new RememberedParasiticCreature(self.abstractCreature.ID.number, storysession ? game.GetStorySession.saveState.cycleNumber : 0));
                        }
                    }
                }
            }

            /// <summary>
            /// Spreads knowledge from one scavenger to others. Watchers that can see revealer, not
            /// toberevealed, learn that toberevealed is a parasite.
            /// </summary>
            public void ParasiticGestureReveal(Scavenger revealer, Creature toberevealed, Room room)
            {
                if (room == null)
                {
                    return;
                }
                foreach (AbstractCreature critter in room.abstractRoom.creatures)
                {
                    Creature realizedcrit = critter.realizedCreature;
                    // The revealer is excluded, so it never adds a record about toberevealed
                    // through its own gesture.
                    if (realizedcrit != null && realizedcrit != revealer && realizedcrit.room == room)
                    {
                        // Unlike the other reveal methods, the representation is requested with
                        // true, and the visual check is on the revealer rather than on the
                        // creature being revealed.
                        if (critter.abstractAI != null && critter.abstractAI.RealAI != null && critter.abstractAI.RealAI is ScavengerAI && critter.abstractAI.RealAI.tracker.RepresentationForCreature(revealer.abstractCreature, true).VisualContact && !critter.vars().KnowsItsParasite(toberevealed.abstractCreature))
                        {
                            critter.abstractAI.RealAI.tracker.CreatureNoticed(toberevealed.abstractCreature);
                            critter.vars().knownparasitizedcreatures.Add(new RememberedParasiticCreature(toberevealed.abstractCreature.ID.number, storysession ? game.GetStorySession.saveState.cycleNumber : 0));
                            // Logs one line for each watcher that learns something.
                            CustomLog("Parasite has been revealed to " + critter);
                        }
                    }
                }
            }

            /// <summary>
            /// True for a non-null suspect that is either in the remembered list or standing in a
            /// region whose name differs from its nativeregion. Because &amp;&amp; binds tighter
            /// than ||, the trailing Expedition test stands alone: when that mode and the
            /// bur-hunted unlock are active, the result is true for every suspect, including null.
            /// </summary>
            public bool KnowsItsParasite(AbstractCreature suspect)
            {
                return (suspect != null && (knownparasitizedcontains(suspect.ID) || ((suspect.world != null && suspect.world.region != null) && suspect.vars().nativeregion != suspect.world.region.name))) || (ModManager.Expedition && game.rainWorld.ExpeditionMode && Expedition.ExpeditionGame.activeUnlocks.Contains("bur-hunted")) && game.rainWorld.ExpeditionMode && Expedition.ExpeditionGame.activeUnlocks.Contains("bur-hunted");
            }

            /// <summary>
            /// Outside a story session there are no cycle numbers, so nothing is refreshed.
            /// </summary>
            public void RefreshThisParasiticCreature(EntityID id)
            {
                if (!storysession)
                {
                    return;
                }
                // Only the first record with a matching ID number is refreshed. If the ID is not
                // remembered, nothing happens.
                foreach (RememberedParasiticCreature parasite in knownparasitizedcreatures)
                {
                    if (parasite.id == id.number)
                    {
                        parasite.Refresh(game.GetStorySession.saveState.cycleNumber);
                        return;
                    }
                }
            }

            /// <summary>
            /// Matches on the ID number alone, not on the whole EntityID, with a linear scan of the
            /// list. An empty list gives false.
            /// </summary>
            public bool knownparasitizedcontains(EntityID id)
            {
                foreach (RememberedParasiticCreature parasite in knownparasitizedcreatures)
                {
                    if (parasite.id == id.number)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Runs one of two hold timers on the shared snapneck counter, and resets it on any
            /// tick that meets neither case, so each hold must be unbroken.
            /// </summary>
            public void NeckSnapUpdate(Creature self, bool eu)
            {
                // Read once so both branches test the same control state within a tick.
                bool controlled = isParasiteControlled(self);
                // First case: an uncontrolled, lightly stunned creature that knows about parasites
                // and holds a living parasite slugcat in its first grasp.
                if (Main.knowsAboutParasite(self.abstractCreature) && self.stun < 25 && !controlled && self.grasps[0] != null && self.grasps[0].grabbed != null && self.grasps[0].grabbed is Player && isParasite(self.grasps[0].grabbed as Player) && !(self.grasps[0].grabbed as Player).dead)
                {
                    snapneck++;
                    // The kill fires on the 41st consecutive tick. Releasing all grasps means the
                    // next call falls through to the reset branch.
                    if (snapneck > 40)
                    {
                        Player p = self.grasps[0].grabbed as Player;
                        // The kill tag is cleared before Die is called, so no killer is recorded
                        // on the player for this death.
                        p.killTag = null;
                        self.LoseAllGrasps();
                        // The random kick is up to 40 on each axis, giving a violent shake.
                        self.bodyChunks[0].vel += new Vector2(Random.Range(-40f, 40f), Random.Range(-40f, 40f));
                        if (self.room != null)
                        {
                            self.room.PlaySound(SoundID.Lizard_Jaws_Grab_Player, self.mainBodyChunk);
                            self.room.PlaySound(SoundID.Drop_Bug_Grab_Creature, self.mainBodyChunk);
                        }
                        // The grasp holding the player was just released, so the player's danger
                        // grasp is cleared before it dies.
                        p.dangerGrasp = null;
                        p.Die();
                        // The body inherits the creature's kicked head velocity, so both fly off
                        // together.
                        p.mainBodyChunk.vel = self.bodyChunks[0].vel;
                    }
                }
                else if (controlled && self.stun < 25 && self.grasps.ItemCount() > 0 && self.grasps[0] != null && !(self.grasps[0].grabbed is Creature) && !(self.grasps[0].grabbed is IPlayerEdible) && self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.pckp)
                {
                    // Second case: a controlled creature holding pickup while its first grasp
                    // holds an object that is neither a creature nor edible.
                    snapneck++;
                    // The item is broken on the 31st consecutive tick of holding pickup.
                    if (snapneck > 30)
                    {
                        // ExplosiveSpear derives from Spear, so it has to be tested first.
                        // Otherwise it would be shattered as a plain spear instead of exploding.
                        if (self.grasps[0].grabbed is ExplosiveSpear)
                        {
                            (self.grasps[0].grabbed as ExplosiveSpear).Explode();
                        }
                        else if (self.grasps[0].grabbed is Spear)
                        {
                            // An electric spear discharges into the holder and is then shattered
                            // like any other spear.
                            if (self.grasps[0].grabbed is MoreSlugcats.ElectricSpear)
                            {
                                (self.grasps[0].grabbed as MoreSlugcats.ElectricSpear).Zap();
                                (self.grasps[0].grabbed as MoreSlugcats.ElectricSpear).Electrocute(self);
                            }
                            // The spear is replaced by two fragments, each at a random direction
                            // and a speed between 5 and 10.
                            Spear spear = self.grasps[0].grabbed as Spear;
                            for (int m = 0; m < 2; m++)
                            {
                                self.room.AddObject(new ExplosiveSpear.SpearFragment(spear.firstChunk.pos, Custom.RNV() * Mathf.Lerp(5f, 10f, Random.value)));
                            }
                            self.room.PlaySound(SoundID.Spear_Fragment_Bounce, spear.firstChunk.pos);
                            spear.Destroy();
                            self.LoseAllGrasps();
                            // The head is jerked at speed 30 in a random direction, as recoil from
                            // breaking the spear.
                            self.getHead().vel += Custom.RNV() * 30f;
                        }
                        else if (self.grasps[0].grabbed is ScavengerBomb)
                        {
                            (self.grasps[0].grabbed as ScavengerBomb).ChangeMode(Weapon.Mode.Thrown);
                            (self.grasps[0].grabbed as ScavengerBomb).ignited = true;
                            (self.grasps[0].grabbed as ScavengerBomb).thrownBy = self;
                            (self.grasps[0].grabbed as ScavengerBomb).thrownPos = (self.grasps[0].grabbed as ScavengerBomb).firstChunk.pos;
                            (self.grasps[0].grabbed as ScavengerBomb).throwDir = new IntVector2(0, 0);
                            (self.grasps[0].grabbed as ScavengerBomb).throwModeFrames = 90;
                            // The bomb is set up as if it had just been thrown by this creature,
                            // lit, with no direction and 90 throw-mode frames. Its velocity is
                            // then zeroed so it stays where it was held.
                            self.room.PlaySound(SoundID.Slugcat_Throw_Bomb, (self.grasps[0].grabbed as ScavengerBomb).firstChunk);
                            self.grasps[0].grabbed.firstChunk.vel *= 0f;
                            self.LoseAllGrasps();
                        }
                        else if (self.grasps[0].grabbed is PuffBall)
                        {
                            (self.grasps[0].grabbed as PuffBall).Explode();
                            // The puffball is exploded and released.
                            self.LoseAllGrasps();
                        }
                        else if (self.grasps[0].grabbed is FlareBomb)
                        {
                            (self.grasps[0].grabbed as FlareBomb).StartBurn();
                            // The flare is set burning and released.
                            self.LoseAllGrasps();
                        }
                        else if (self.grasps[0].grabbed is FirecrackerPlant)
                        {
                            (self.grasps[0].grabbed as FirecrackerPlant).Ignite();
                            // The firecracker plant is lit and released.
                            self.LoseAllGrasps();
                        }
                        else
                        {
                            // Any other object is simply destroyed, with a fragment sound and a
                            // smaller head jerk of 20.
                            self.room.PlaySound(SoundID.Spear_Fragment_Bounce, self.grasps[0].grabbed.firstChunk.pos);
                            self.grasps[0].grabbed.Destroy();
                            self.LoseAllGrasps();
                            self.getHead().vel += Custom.RNV() * 20f;
                        }
                        // Breaking an item may expose the controller to onlookers, each with a
                        // one-in-three chance. Red lizards never trigger this reveal.
                        if (self.Template.type != CreatureTemplate.Type.RedLizard) self.vars().ParasiticReveal(self, self.room, 0.33f);
                    }
                }
                else
                {
                    // Any tick that meets neither case restarts both timers from zero.
                    snapneck = 0;
                }
            }

            /// <summary>
            /// Lets a player-controlled creature grab and climb room vines using vineChunk as its
            /// hand. Grab state lives in vineGrabbing and vinePos, and vineGrabDelay blocks
            /// grabbing or switching for a few ticks after a release or a switch.
            /// </summary>
            public void VineGrabUpdate(Creature self)
            {
                // Without vines, or under a stun above 25, the grab is dropped and the vine
                // position cleared, so a later grab starts fresh.
                if (!(self.room != null && self.room.climbableVines != null) || self.stun > 25)
                {
                    vineGrabbing = false;
                    vinePos = null;
                    return;
                }
                // Without a controller there is no input, so the current state is left as it is.
                if (controller == null)
                {
                    return;
                }
                else
                {
                    if (vineGrabDelay > 0)
                    {
                        vineGrabDelay--;
                    }
                    // A grab can only start when not already climbing and the cooldown has run
                    // out.
                    if (!vineGrabbing && vineGrabDelay == 0 && self.room.climbableVines != null)
                    {
                        // Under gravity, holding up grabs. The chunk's path this tick is sampled
                        // so a fast chunk cannot pass through a thin vine. For example, a move of
                        // 23 gives 23/5 = 4 samples at 0, 1/3, 2/3 and 1 of the path. A move under
                        // 5 gives one sample, taken at lastPos.
                        if (self.EffectiveRoomGravity > 0f && controller.input[0].y > 0)
                        {
                            int samples = Custom.IntClamp((int)(Vector2.Distance(vineChunk.lastPos, vineChunk.pos) / 5f), 1, 10);
                            for (int i = 0; i < samples; i++)
                            {
                                Vector2 samplePos = Vector2.Lerp(vineChunk.lastPos, vineChunk.pos, (samples > 1) ? ((float)i / (samples - 1)) : 0f);
                                ClimbableVinesSystem.VinePosition vinePosition = self.room.climbableVines.VineOverlap(samplePos, vineChunk.rad);
                                // The first overlapping sample wins. Its vine type picks the grab
                                // sound, and the loop stops.
                                if (vinePosition != null)
                                {
                                    if (self.room.climbableVines.GetVineObject(vinePosition) is CoralBrain.CoralNeuron)
                                    {
                                        self.room.PlaySound(SoundID.Grab_Neuron, vineChunk);
                                    }
                                    else if (self.room.climbableVines.GetVineObject(vinePosition) is CoralBrain.CoralStem)
                                    {
                                        self.room.PlaySound(SoundID.Grab_Coral_Stem, vineChunk);
                                    }
                                    else if (self.room.climbableVines.GetVineObject(vinePosition) is DaddyCorruption.ClimbableCorruptionTube)
                                    {
                                        self.room.PlaySound(SoundID.Grab_Corruption_Tube, vineChunk);
                                    }
                                    else if (self.room.climbableVines.GetVineObject(vinePosition) is MoreSlugcats.ClimbableVine)
                                    {
                                        self.room.PlaySound(SoundID.Leaves, vineChunk.pos, 1f, 0.75f + Random.value * 0.5f);
                                    }
                                    vineGrabbing = true;
                                    vinePos = vinePosition;
                                    break;
                                }
                            }
                        }
                        else if (controller.input[0].AnyDirectionalInput && self.EffectiveRoomGravity == 0f)
                        {
                            ClimbableVinesSystem.VinePosition vinePosition2 = self.room.climbableVines.VineOverlap(vineChunk.pos, vineChunk.rad);
                            if (vinePosition2 != null)
                            {
                                if (self.room.climbableVines.GetVineObject(vinePosition2) is CoralBrain.CoralNeuron)
                                {
                                    self.room.PlaySound(SoundID.Grab_Neuron, vineChunk);
                                }
                                else if (self.room.climbableVines.GetVineObject(vinePosition2) is CoralBrain.CoralStem)
                                {
                                    self.room.PlaySound(SoundID.Grab_Coral_Stem, vineChunk);
                                }
                                else if (self.room.climbableVines.GetVineObject(vinePosition2) is DaddyCorruption.ClimbableCorruptionTube)
                                {
                                    self.room.PlaySound(SoundID.Grab_Corruption_Tube, vineChunk);
                                }
                                else if (self.room.climbableVines.GetVineObject(vinePosition2) is MoreSlugcats.ClimbableVine)
                                {
                                    self.room.PlaySound(SoundID.Leaves, vineChunk.pos, 1f, 0.75f + Random.value * 0.5f);
                                }
                                vineGrabbing = true;
                                vinePos = vinePosition2;
                            }
                        }
                    }
                    if (vineGrabbing)
                    {
                        // Normalizing the input makes diagonals as strong as straight directions.
                        Vector2 cont = new Vector2(controller.input[0].x, controller.input[0].y).normalized;
                        self.room.climbableVines.VineBeingClimbedOn(vinePos, self);
                        if (cont.magnitude > 0f)
                        {
                            // The cursor steps 3 when the input points along it and 10 when it
                            // points against it (6.5 from rest), so reversing is fast. Its length
                            // is capped at 30.
                            vineClimbCursor = Vector2.ClampMagnitude(vineClimbCursor + cont * Custom.LerpMap(Vector2.Dot(cont, vineClimbCursor.normalized), -1f, 1f, 10f, 3f), 30f);
                            Vector2 lastOnVinePos = self.room.climbableVines.OnVinePos(vinePos);
                            // floatPos is a 0 to 1 fraction along the vine, so the climb speed is
                            // divided by the vine length. Scavengers climb twice as fast, and zero
                            // gravity is faster (2.1) than full gravity (1.5). For example, a
                            // speed of 3 on a 300-long vine under full gravity moves 3 * 1.5 / 300
                            // = 0.015 per tick.
                            vinePos.floatPos += self.room.climbableVines.ClimbOnVineSpeed(vinePos, vineChunk.pos + vineClimbCursor) * ((self is Scavenger) ? 2f : 1f) * Mathf.Lerp(2.1f, 1.5f, self.EffectiveRoomGravity) / self.room.climbableVines.TotalLength(vinePos.vine);
                            vinePos.floatPos = Mathf.Clamp(vinePos.floatPos, 0f, 1f);
                            // The vine is pushed back by 5% of the climber's displacement along
                            // it, as a reaction to the pull.
                            self.room.climbableVines.PushAtVine(vinePos, (lastOnVinePos - self.room.climbableVines.OnVinePos(vinePos)) * 0.05f);
                            IClimbableVine vineObject = self.room.climbableVines.GetVineObject(vinePos);
                            // About one moving tick in twenty on a plant vine plays a rustle.
                            if (vineObject != null && vineObject is MoreSlugcats.ClimbableVine && Random.value < 0.05f)
                            {
                                self.room.PlaySound(SoundID.Leaves, vineChunk.pos, 0.5f, 0.5f + Random.value * 1.5f);
                            }
                            // Switching to a crossing vine is blocked during the cooldown. After a
                            // switch the cooldown is set to 10 ticks, so the creature does not
                            // switch straight back.
                            if (vineGrabDelay == 0)
                            {
                                if (!ModManager.MMF || !self.GrabbedByDaddyCorruption)
                                {
                                    ClimbableVinesSystem.VinePosition vinePosition3 = self.room.climbableVines.VineSwitch(vinePos, vineChunk.pos + vineClimbCursor, vineChunk.rad);
                                    if (vinePosition3 != null)
                                    {
                                        vinePos = vinePosition3;
                                        vineGrabDelay = 10;
                                    }
                                }
                            }
                            // The 31-step frame cycle advances only while the creature is moving
                            // and drives the limb swing below.
                            animationframe++;
                            if (animationframe > 30)
                            {
                                animationframe = 0;
                            }
                        }
                        else
                        {
                            // With no input the cursor decays by 20% each tick, so the hand
                            // settles.
                            vineClimbCursor *= 0.8f;
                        }
                        // The hand chunk is drawn toward the cursor, at most 30/190 per tick.
                        vineChunk.vel += vineClimbCursor / 190f;
                        Vector2 pos = self.room.climbableVines.OnVinePos(vinePos);
                        bool letGo = false;
                        // Jump is edge-triggered: pressed this tick and not the previous one. A
                        // directional jump replaces 70% of every chunk's velocity with a push of
                        // 15, kicks the vine the opposite way, and starts the regrab cooldown. A
                        // jump with no direction lets go without a cooldown.
                        if (controller.input[0].jmp && !controller.input[1].jmp)
                        {
                            letGo = true;
                            if (cont.magnitude > 0f)
                            {
                                foreach (BodyChunk bodyChunk in self.bodyChunks)
                                {
                                    bodyChunk.vel *= 0.3f;
                                    bodyChunk.vel += cont.normalized * 15f;
                                }
                                self.room.climbableVines.PushAtVine(vinePos, -cont.normalized * 15f);
                                vineGrabDelay = 10;
                            }
                        }
                        else if (!self.room.climbableVines.VineCurrentlyClimbable(vinePos))
                        {
                            letGo = true;
                            vineGrabDelay = 10;
                        }
                        // The grab is also lost if the hand drifts more than 40 plus the vine
                        // radius from its point on the vine. Returning here skips the connection
                        // below.
                        if (letGo || !Custom.DistLess(vineChunk.pos, pos, 40f + self.room.climbableVines.VineRad(vinePos)))
                        {
                            vineGrabbing = false;
                            return;
                        }
                        // Pins the hand chunk to the vine at the vine's radius. This is done each
                        // tick while climbing.
                        self.room.climbableVines.ConnectChunkToVine(vineChunk, vinePos, self.room.climbableVines.VineRad(vinePos));
                        if (self.graphicsModule != null && self.graphicsModule is LizardGraphics)
                        {
                            // Lizard limbs numbered 0 to 2 reach for vine points that swing 20
                            // along the vine over the 30-frame cycle, with the peak at frame 7.5.
                            // Limb 0 swings and sits on the opposite side of the vine from limbs 1
                            // and 2.
                            foreach (LizardLimb lizardLimb in (self.graphicsModule as LizardGraphics).limbs)
                            {
                                if (lizardLimb.limbNumber > 2)
                                {
                                    continue;
                                }
                                float swing = 20f * ((lizardLimb.limbNumber == 0) ? -1f : 1f) * Mathf.Sin(animationframe / 30f * 2f * Mathf.PI);
                                swing /= self.room.climbableVines.TotalLength(vinePos.vine);
                                Vector2 limbTarget = self.room.climbableVines.OnVinePos(new ClimbableVinesSystem.VinePosition(vinePos.vine, vinePos.floatPos + swing));
                                limbTarget += Custom.PerpendicularVector(self.room.climbableVines.VineDir(vinePos)) * self.room.climbableVines.VineRad(vinePos) * ((lizardLimb.limbNumber == 0) ? -1f : 1f);
                                lizardLimb.mode = Limb.Mode.HuntAbsolutePosition;
                                lizardLimb.absoluteHuntPos = limbTarget;
                            }
                        }
                        if (self.graphicsModule != null && self.graphicsModule is ScavengerGraphics)
                        {
                            // Scavenger hands use the same scheme as the lizard limbs, with a
                            // larger swing of 30.
                            foreach (ScavengerGraphics.ScavengerHand scavengerHand in (self.graphicsModule as ScavengerGraphics).hands)
                            {
                                if (scavengerHand.limbNumber > 2)
                                {
                                    continue;
                                }
                                float swing = 30f * ((scavengerHand.limbNumber == 0) ? -1f : 1f) * Mathf.Sin(animationframe / 30f * 2f * Mathf.PI);
                                swing /= self.room.climbableVines.TotalLength(vinePos.vine);
                                Vector2 limbTarget = self.room.climbableVines.OnVinePos(new ClimbableVinesSystem.VinePosition(vinePos.vine, vinePos.floatPos + swing));
                                limbTarget += Custom.PerpendicularVector(self.room.climbableVines.VineDir(vinePos)) * self.room.climbableVines.VineRad(vinePos) * ((scavengerHand.limbNumber == 0) ? -1f : 1f);
                                scavengerHand.mode = Limb.Mode.HuntAbsolutePosition;
                                scavengerHand.absoluteHuntPos = limbTarget;
                            }
                        }
                        // In zero gravity there is no weight to hang the body from, so it is lined
                        // up along the vine instead. The points 20 ahead of and behind the grip
                        // are compared, and the hand is moved away from whichever one the rear
                        // chunk is nearer, at most 0.25 per tick.
                        if (self.EffectiveRoomGravity == 0f)
                        {
                            Vector2 behind = self.room.climbableVines.OnVinePos(new ClimbableVinesSystem.VinePosition(vinePos.vine, vinePos.floatPos - 20f / self.room.climbableVines.TotalLength(vinePos.vine)));
                            Vector2 ahead = self.room.climbableVines.OnVinePos(new ClimbableVinesSystem.VinePosition(vinePos.vine, vinePos.floatPos + 20f / self.room.climbableVines.TotalLength(vinePos.vine)));
                            if (Vector2.Distance(self.bodyChunks[1].pos, behind) < Vector2.Distance(self.bodyChunks[1].pos, ahead))
                            {
                                vineChunk.vel -= Vector2.ClampMagnitude(behind - vineChunk.pos, 5f) / 20f;
                                return;
                            }
                            else vineChunk.vel -= Vector2.ClampMagnitude(ahead - vineChunk.pos, 5f) / 20f;
                            return;
                        }
                    }
                    return;
                }
            }

            /// <summary>
            /// Matches by reference against each swallowed entry. A null object is never reported
            /// as swallowed.
            /// </summary>
            public bool IsSwallowing(PhysicalObject obj)
            {
                if (obj == null) return false;
                foreach (SwallowedObject item in swallowedObjects)
                {
                    if (item.obj == obj)
                    {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Records the object with its head-to-object distance at the time of swallowing.
            /// Nothing is recorded while the creature is unrealized, and repeats are not checked.
            /// </summary>
            public void Swallow(PhysicalObject obj)
            {
                if (creature.realizedCreature == null) return;
                swallowedObjects.Add(new SwallowedObject(creature.realizedCreature, obj, Vector2.Distance(creature.realizedCreature.getHead().pos, obj.firstChunk.pos)));
            }
            /// <summary>
            /// Drives back carrying from held input. Holding pickup for 61 ticks either loads the
            /// slugcat in the first grasp or drops one already on the back. The same method also
            /// keeps every carried player pinned in place.
            /// </summary>
            public void SlugcatCarryUpdate(Creature self, bool eu)
            {
                if (!self.canCarrySlugcat() || self.vars().carrying == null)
                {
                    return;
                }

                ParasiteVariables vars = self.vars();
                // Selects load mode or drop mode. A scavenger loads when its back is empty and the
                // first grasp is full, or when it holds a creature. Any other creature loads
                // whenever its first grasp is occupied. Otherwise the code is in drop mode.
                if (self is Scavenger ? ((vars.carrying.ItemCount() == 0 && self.grasps[0] != null) || (self.grasps[0] != null && self.grasps[0].grabbed is Creature)) : self.grasps[0] != null)
                {
                    // Only a living player held by a grasp that is still active advances the load
                    // timer. Anything else resets it.
                    if (self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.pckp && !self.grasps[0].discontinued && self.grasps[0].grabbed is Player && !(self.grasps[0].grabbed as Player).dead)
                    {
                        vars.slugcatcarrytime++;
                    }
                    else
                    {
                        vars.slugcatcarrytime = 0;
                    }
                    // A load happens on the 61st tick. The shared timer is reset so the drop does
                    // not fire straight afterwards.
                    if (vars.slugcatcarrytime > 60)
                    {
                        putSlugcatOnBack(self);
                        CustomLog("Put Slugcat On Back!");
                        vars.slugcatcarrytime = 0;
                    }
                }
                else
                {
                    if (vars.carrying.ItemCount() > 0)
                    {
                        // Dropping needs pickup with no direction held, which keeps it apart from
                        // pickup combined with movement.
                        if (self.inputWithoutDiagonals != null && !self.inputWithoutDiagonals.Value.AnyDirectionalInput && self.inputWithoutDiagonals.Value.pckp)
                        {
                            vars.slugcatcarrytime++;
                        }
                        else
                        {
                            vars.slugcatcarrytime = 0;
                        }
                        if (vars.slugcatcarrytime > 60)
                        {
                            DropSlugcatOnBack(self);
                            CustomLog("Drop Slugcat Off Back!");
                            vars.slugcatcarrytime = 0;
                        }
                    }
                }

                // Every occupied slot is maintained on every tick, whichever mode ran above.
                for (int i = 0; i < vars.carrying.Length; i++)
                {
                    Player player = vars.carrying[i];
                    if (player == null)
                    {
                        continue;
                    }
                    // If the carry stick has been lost, it is recreated so the player stays bound
                    // to the carrier.
                    if (!player.abstractCreature.isPlayerCarryStickedToCreature(self.abstractCreature))
                    {
                        new CreatureCarryingPlayer(self.abstractCreature, player.abstractCreature);
                        CustomLog("SLUGCAT NOT STUCK TO CREATURE! RESTICK!");
                    }
                    player.GoThroughFloors = true;
                    player.allowOutOfBounds = true;
                    // For a lizard facing in body direction 1 or 3 the layering flag is false. For
                    // every other creature it is true.
                    player.moveRenderLayers(!(self is Lizard) || (self as Lizard).BodyDirection != 3 && (self as Lizard).BodyDirection != 1);
                    if (player.room != null && player.room == self.room)
                    {
                        // The player's rear chunk is placed at the slot's carry position and takes
                        // the slot chunk's velocity. The front chunk eases 30% per tick toward a
                        // mix of that velocity and an upward 5, so the player leans upright. This
                        // happens only when the player and carrier share a room.
                        player.bodyChunks[1].MoveFromOutsideMyUpdate(eu, self.SlugcatCarryPos(i).Value);
                        player.bodyChunks[1].vel = self.SlugcatCarryChunk(i).vel;
                        player.bodyChunks[0].vel = Vector2.Lerp(player.bodyChunks[0].vel, Vector2.Lerp(self.SlugcatCarryChunk(i).vel, new Vector2(0f, 5f), 0.5f), 0.3f);
                    }
                    // A carried player falls off when either one is grabbed or dead, or when the
                    // player taps jump.
                    if ((self.isGrabbed(true) || player.isGrabbed(false) || self.dead || player.dead) || (player.input[0].jmp && !player.input[1].jmp))
                    {
                            DropSlugcatOnBack(self, i);
                            CustomLog("Slugcat Dropped Individually!");
                    }
                }



            }
            /// <summary>
            /// Loads the slugcat from the first grasp into a free slot. Nothing happens if the
            /// template has no grasps, the carrying array is missing, or ItemCount has reached the
            /// array length.
            /// </summary>
            public void putSlugcatOnBack(Creature creature)
            {
                if (!(creature.Template.grasps > 0 && carrying != null) || carrying.ItemCount() >= carrying.Length)
                {
                    return;
                }

                Player slugcat = null;
                if (creature.grasps[0] != null && !creature.grasps[0].discontinued && creature.grasps[0].grabbed is Player)
                {
                    slugcat = creature.grasps[0].grabbed as Player;
                }
                if (slugcat != null)
                {
                    // The grasp is released before the stick is made, so the player is not held
                    // and carried at once.
                    creature.ReleaseGrasp(0); //tkae that slugcat off their arm
                    new CreatureCarryingPlayer(creature.abstractCreature, slugcat.abstractCreature); //stick the slugcat

                    // The slot comes from getEmptyCarrySlot(false), and the player is given a
                    // back-reference to its carrier.
                    carrying[creature.getEmptyCarrySlot(false)] = slugcat;
                    slugcat.vars().carrier = creature.abstractCreature;

                    creature.ChangeOverlapCreature(slugcat, false);
                }

            }
            /// <summary>
            /// Same as the overload above, for a given player that need not be held. It releases no
            /// grasp, and a null player changes nothing.
            /// </summary>
            public void putSlugcatOnBack(Creature creature, Player slugcat)
            {
                if (!(creature.Template.grasps > 0 && carrying != null) || carrying.ItemCount() >= carrying.Length)
                {
                    return;
                }


                if (slugcat != null)
                {
                    new CreatureCarryingPlayer(creature.abstractCreature, slugcat.abstractCreature); //stick the slugcat

                    carrying[creature.getEmptyCarrySlot(false)] = slugcat;
                    slugcat.vars().carrier = creature.abstractCreature;

                    creature.ChangeOverlapCreature(slugcat, false);
                }

            }
            /// <summary>
            /// The slot given by getEmptyCarrySlot(true) is emptied. Because that slot is looked up
            /// again on each line, clearing it has to be the last step.
            /// </summary>
            public void DropSlugcatOnBack(Creature creature) //drop front slugcat
            {
                // With nobody on the back there is nothing to drop.
                if (carrying.ItemCount() == 0) return;
                // Runs backwards so the indices stay valid if deactivating a stick removes it from
                // stuckObjects. Only carry sticks for this player are deactivated.
                for (int i = creature.abstractCreature.stuckObjects.Count - 1; i >= 0; i--)
                {
                    AbstractPhysicalObject.AbstractObjectStick stick = creature.abstractCreature.stuckObjects[i];
                    if (stick is CreatureCarryingPlayer && stick.B == carrying[creature.getEmptyCarrySlot(true)].abstractCreature)
                    {
                        stick.Deactivate();
                    }
                }
                // Overlap is changed, then the player's carrier is cleared, before the slot is
                // finally emptied.
                creature.ChangeOverlapCreature(carrying[creature.getEmptyCarrySlot(true)], true);
                carrying[creature.getEmptyCarrySlot(true)].vars().carrier = null;
                carrying[creature.getEmptyCarrySlot(true)] = null;
            }

    }
    }
}
