/*
 * Replaces or wraps the game's lizard behaviour for lizards that Main.isParasiteControlled reports
 * as controlled, and adjusts how other lizards treat such creatures. Most hooks test for control
 * first, run their own body for a controlled lizard and otherwise call orig. LizardAct drives a
 * controlled lizard's movement from player input each tick and calls ActAnimation midway, which
 * reaches LizardActAnimation. The jump hooks pass a jump between them through self.vars() fields
 * such as jumpdir, jumpstartpos, cyanlizardjumppower and longjump. Static fields on Main carry
 * flags between hooks in the same tick, for example allowSpitTongue from LizardAct to
 * LizardEnterAnimation.
 */
using BepInEx;
using MonoMod.Cil;
using System;
using System.Linq;
using RWCustom;
using UnityEngine;
using Mono.Cecil.Cil;
using On;
using static Lizard.MovementAnimation;
using IL;
using Hailstorm;

namespace QuasaRen
{
    /// <summary>
    /// Holds only static hook bodies and helpers, so it keeps no per-lizard state; all per-lizard
    /// data lives in the object returned by vars().
    /// </summary>
    internal static class LizardStuff
    {

        /// <summary>
        /// Tracer handed to SharedPhysics.TraceProjectileAgainstBodyChunks by the delegate in
        /// ILLizardTongueUpdate, through the single shared instance Main.lizTongueTracer. It
        /// decides which objects a controlled lizard's tongue can stick to.
        /// </summary>
        public class LizardCtrlTongueTracer : SharedPhysics.IProjectileTracer
        {
            /// <summary>
            /// Written just before every trace (see the IL delegate in ILLizardTongueUpdate), so
            /// HitThisObject reads the template of whichever lizard traced most recently.
            /// </summary>
            public Lizard lizard;
            /// <summary>
            /// Every chunk of an object that HitThisObject accepts counts as a hit; the filtering
            /// is done per object.
            /// </summary>
            public bool HitThisChunk(BodyChunk chunk)
            {
                return true;
            }

            public bool HitThisObject(PhysicalObject obj)
            {
                // An object is skipped when it weighs 0.2 or more and either the tongue belongs to
                // a RedLizard or it is a creature while Main.lizTongueIgnoreCreatures is set.
                // Spears are always hit. Example: a red lizard's tongue passes a 1.0-mass creature
                // but sticks to a 0.1-mass one; with pickup held, any lizard's tongue passes a
                // 0.5-mass creature.
                return !((this.lizard.Template.type == CreatureTemplate.Type.RedLizard || obj is Creature && Main.lizTongueIgnoreCreatures) && obj.TotalMass >= 0.2f) || obj is Spear;
            }
        }


        /// <summary>
        /// For a lizard that is both parasite-controlled and abstractCreature.controlled, handles
        /// the FightingStance, PrepareToJump, ShootTongue and Spit animations itself and returns
        /// without calling orig; every other case runs orig. The float returned becomes actSpeed in
        /// LizardAct, where values above 0.1 keep the stuck timer counting and also scale
        /// FollowConnection.
        /// </summary>
        public static float LizardActAnimation(On.Lizard.orig_ActAnimation orig, Lizard self)
        {

            // The state is saved before anything changes it so it can be put back at each exit.
            // Hidden is only a placeholder when there is no tongue, and it is never written back
            // because tongueStateChanged stays false in that case.
            var tongueStateStorage = self.tongue != null ? self.tongue.state : LizardTongue.State.Hidden;
            bool tongueStateChanged = false;


            if (Main.isParasiteControlled(self.abstractCreature) && self.abstractCreature.controlled)
            {

                // A tongue stuck to something is reported as Hidden to the rest of this tick's
                // animation code, outside ShootTongue. Every later return path that is reached
                // with tongueStateChanged set writes the saved state back, so the change lasts
                // only for this call.
                if (self.animation != Lizard.Animation.ShootTongue && self.tongue != null && self.tongue.StuckToSomething)
                {
                    self.tongue.state = LizardTongue.State.Hidden;
                    tongueStateChanged = true;
                }

                // Fighting stance opens the jaw fully and pushes the head along the aim while the
                // two rear chunks are pushed the other way, all scaled by LegsGripping, so a
                // lizard with no grip gains nothing. Wall climbers push the tail back with 0.9
                // instead of 1.1.
                if (self.animation == Lizard.Animation.FightingStance)
                {
                    self.JawOpen = 1f;
                    Vector2 aim = self.vars().aim;
                    self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, self.mainBodyChunk.pos + aim) * 1.8f * self.LegsGripping;
                    self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, self.mainBodyChunk.pos + aim) * 0.9f * self.LegsGripping;
                    self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, self.mainBodyChunk.pos + aim) * (self.IsWallClimber ? 0.9f : 1.1f) * self.LegsGripping;
                    // The original is skipped for this animation, so the stored tongue state is
                    // restored here.
                    if (tongueStateChanged) self.tongue.state = tongueStateStorage;
                    // A result of 1 tells LizardAct to treat this tick as full-speed movement.
                    return 1f;
                }
                else
                {
                    // PrepareToJump is the crouch before a controlled jump. It only continues
                    // while the lizard is conscious and its middle chunk stays within 50 units of
                    // the centre of the tile at jumpstartpos; otherwise the lizard drops back to
                    // Standard.
                    if (self.animation == Lizard.Animation.PrepareToJump)
                    {
                        if (self.Consious && Custom.DistLess(self.bodyChunks[1].pos, self.room.MiddleOfTile(self.vars().jumpstartpos), 50f))
                        {
                            if (!self.vars().longjump)
                            {
                                // Normal jumps recompute jumpdir every crouch tick so it follows
                                // the current aim; a long jump keeps the direction fixed when the
                                // jump button was released in LizardJumpModuleUpdate.
                                self.vars().jumpdir = JumpForce(self);
                            }
                            // Charge power is the fraction of the crouch already spent. Example:
                            // with the 45-tick charge set in LizardJumpModuleInitiateJump, tick 30
                            // gives 30 / 45 = 0.67; with the default 10-tick charge, tick 5 gives
                            // 0.5. LizardJumpModuleJump reads this value to pick the jump tier.
                            self.vars().cyanlizardjumppower = (float)self.timeInAnimation / self.timeToRemainInAnimation;
                            self.bodyChunks[1].vel *= 0.5f;
                            // The middle chunk is eased 20% per tick toward a point behind the
                            // start tile, opposite jumpdir, that moves back 0.5 units per tick
                            // spent crouching. Example: at tick 10 with jumpdir to the right, the
                            // point is 5 units left of the tile centre.
                            self.bodyChunks[1].pos = Vector2.Lerp(self.bodyChunks[1].pos, self.room.MiddleOfTile(self.vars().jumpstartpos) - self.vars().jumpdir.normalized * self.timeInAnimation * 0.5f, 0.2f);
                            self.bodyChunks[0].vel += self.vars().jumpdir.normalized * 1.5f;
                            self.bodyChunks[2].vel -= self.vars().jumpdir.normalized * 2f;
                            if (self.graphicsModule != null && self.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard)
                            {
                                (self.graphicsModule as LizardGraphics).showDominance = 1f;
                                (self.graphicsModule as LizardGraphics).head.vel += Custom.DirVec(self.mainBodyChunk.pos, self.mainBodyChunk.pos + self.vars().aim) * 10f;
                            }
                            // The lizard switches to Jumping five ticks before the crouch would
                            // time out. With a 10-tick crouch that happens on tick 6, after power
                            // was set to 0.6 above.
                            if (self.timeInAnimation > self.timeToRemainInAnimation - 5)
                            {
                                self.EnterAnimation(Lizard.Animation.Jumping, false);
                                // A malnourished lizard builds up malbreath with each jump it
                                // enters, by 0.005 times malnourishedFac, never past 1.
                                if (self.vars().malnourished > 0) self.vars().malbreath = Mathf.Min(self.vars().malbreath + 0.005f * self.vars().malnourishedFac, 1f);
                            }
                            // Footing is kept above regainFootingCounter by 10 during the crouch,
                            // so when LizardAct next tests inAllowedTerrainCounter for
                            // applyGravity, the crouching lizard counts as standing.
                            self.inAllowedTerrainCounter = self.lizardParams.regainFootingCounter + 10;
                        }
                        else
                        {
                            self.EnterAnimation(Lizard.Animation.Standard, true);
                        }
                        // The tongue state is restored before leaving because orig is not run for
                        // this animation.
                        if (tongueStateChanged) self.tongue.state = tongueStateStorage;
                        // A result of 0 resets timeSpentTryingThisMove in LizardAct, so crouching
                        // never counts as being stuck.
                        return 0f;
                    }
                    else
                    {
                        // ShootTongue lasts one tick. A safari-controlled lizard lashes its tongue
                        // to tongueAttackRange, toward the chunk getCreatureInAimPosition(30)
                        // returns, or along the aim when that is null, then falls back to
                        // Standard. No restore is needed here because the hide step above never
                        // runs during ShootTongue.
                        if (self.animation == Lizard.Animation.ShootTongue)
                        {
                            if (self.safariControlled)
                            {
                                BodyChunk target = self.getCreatureInAimPosition(30);
                                self.JawOpen = 1f;
                                self.tongue.LashOut(self.mainBodyChunk.pos + (target != null ? Custom.DirVec(self.mainBodyChunk.pos, target.pos) : self.vars().aim.normalized) * self.lizardParams.tongueAttackRange);
                            }
                            self.EnterAnimation(Lizard.Animation.Standard, true);
                            // 0.2 is just above the 0.1 threshold in LizardAct, so the tick still
                            // counts toward stuck tracking, but with a short backlog window.
                            return 0.2f;
                        }
                        else
                        {
                            // Spit keeps the body still (no wiggle) and opens the jaw 0.2 per tick
                            // up to 1. It ends at once when the spit AI is not spitting and the
                            // lizard is not safari-controlled; otherwise it aims at a creature
                            // near the aim, or at a point one aim vector ahead of the head.
                            if (self.animation == Lizard.Animation.Spit)
                            {
                                self.bodyWiggleCounter = 0;
                                self.JawOpen = Mathf.Clamp(self.JawOpen + 0.2f, 0f, 1f);
                                if (!self.AI.redSpitAI.spitting && !self.safariControlled)
                                {
                                    self.EnterAnimation(Lizard.Animation.Standard, true);
                                }
                                else
                                {
                                    BodyChunk target = self.getCreatureInAimPosition(30);
                                    Vector2? creatureCheckPos = (target != null ? target.pos : (self.mainBodyChunk.pos + self.vars().aim));
                                    if (creatureCheckPos != null)
                                    {
                                        // At the spit position the head is drawn toward a point
                                        // one neck length (bodyChunkConnections[0].distance) back
                                        // from the spit tile, in line with the target, and the
                                        // middle chunk toward the tile itself. Each pull is
                                        // clamped to 10 and then divided by 5, so at most 2 per
                                        // tick.
                                        if (self.AI.redSpitAI.AtSpitPos)
                                        {
                                            Vector2 spitFromPos = self.room.MiddleOfTile(self.AI.redSpitAI.spitFromPos);
                                            self.mainBodyChunk.vel += Vector2.ClampMagnitude(spitFromPos - Custom.DirVec(spitFromPos, creatureCheckPos.Value) * self.bodyChunkConnections[0].distance - self.mainBodyChunk.pos, 10f) / 5f;
                                            self.bodyChunks[1].vel += Vector2.ClampMagnitude(spitFromPos - self.bodyChunks[1].pos, 10f) / 5f;
                                        }
                                        // The lunge toward the target is skipped when the AI
                                        // reports an unpleasant fall risk at the head's tile, so
                                        // aiming does not tip the lizard off a ledge.
                                        if (!self.AI.UnpleasantFallRisk(self.room.GetTilePosition(self.mainBodyChunk.pos)))
                                        {
                                            self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 4f * self.LegsGripping;
                                            self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 2f * self.LegsGripping;
                                            self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 2f * self.LegsGripping;
                                        }
                                        // A spit fires once redSpitAI.delay has run out. The mouth
                                        // point sits 10 units ahead of the head along the body
                                        // axis, and the shot needs the spit direction within about
                                        // 72 degrees of the body's facing (dot above 0.3), a test
                                        // safari-controlled lizards bypass.
                                        if (self.AI.redSpitAI.delay < 1)
                                        {
                                            Vector2 mouthPos = self.bodyChunks[0].pos + Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos) * 10f;
                                            Vector2 spitDir = Custom.DirVec(mouthPos, creatureCheckPos.Value);
                                            if (Vector2.Dot(spitDir, Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos)) > 0.3f || self.safariControlled)
                                            {
                                                // A safari-controlled lizard leaves Spit and drops
                                                // its grasps as it fires, so each throw press that
                                                // LizardAct turns into Spit produces one shot.
                                                if (self.safariControlled)
                                                {
                                                    self.EnterAnimation(Lizard.Animation.Standard, true);
                                                    self.LoseAllGrasps();
                                                }
                                                self.room.PlaySound(SoundID.Red_Lizard_Spit, mouthPos);
                                                // The spit leaves at 40 units per tick, and setting
                                                // delay to 12 keeps the next shot at least 12 ticks
                                                // away. The tail chunk is thrown back 8 units and
                                                // the middle chunk 4, with matching velocity kicks
                                                // of 2 and 1, as recoil.
                                                self.room.AddObject(new LizardSpit(mouthPos, spitDir * 40f, self));
                                                self.AI.redSpitAI.delay = 12;
                                                self.bodyChunks[2].pos -= spitDir * 8f;
                                                self.bodyChunks[1].pos -= spitDir * 4f;
                                                self.bodyChunks[2].vel -= spitDir * 2f;
                                                self.bodyChunks[1].vel -= spitDir * 1f;
                                                self.JawOpen = 1f;
                                            }
                                        }
                                    }
                                }
                                if (tongueStateChanged) self.tongue.state = tongueStateStorage;
                                return 0f;
                            }
                        }
                    }
                }
            }
            // Uncontrolled lizards and all other animations use the game's own ActAnimation; a
            // hidden tongue is restored right after so orig was the only code that saw it.
            float result = orig(self);

            if (tongueStateChanged) self.tongue.state = tongueStateStorage;

            return result;
        }

        /// <summary>
        /// Adjusts damage and records the attacker before calling orig, so the game applies the
        /// modified damage and stun bonus.
        /// </summary>
        public static void LizardViolence(On.Lizard.orig_Violence orig, Lizard self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus)
        {
            if (self.vars().sick)
            {
                // A sick lizard's damage grows by a quarter per unit of sicktime. Example:
                // sicktime 4 gives a factor of 2, so 0.5 damage becomes 1.0.
                damage *= 1f + self.vars().sicktime * 0.25f;
            }

            if (Main.isParasiteControlled(self.abstractCreature))
            {
                Main.ParasiteVariables vars = self.vars();
                // A revived parasite-controlled lizard takes half damage from stabs, applied after
                // the sickness factor.
                if (type == Creature.DamageType.Stab && vars.revived)
                {
                    damage /= 2f;
                }
            }


            // The attacker is remembered once: a creature source directly, a spear through its
            // thrownBy. isAttackedBy guards against recording the same attacker again. These
            // records are read back in LizardOverrideDynamicRelationship.
            if (source != null && source.owner != null)
            {
                if (source.owner is Creature && !self.vars().isAttackedBy(source.owner as Creature))
                {
                    self.vars().setAttackedBy((source.owner as Creature).abstractCreature);
                }
                else if (source.owner is Spear && !self.vars().isAttackedBy((source.owner as Spear).thrownBy))
                {
                    self.vars().setAttackedBy((source.owner as Spear).thrownBy);
                }
            }

            // When the attacker is itself parasite-controlled, it gets the kill tag. The bitten
            // lizard marks it as a target unless its template already fears or eats it; the mark
            // is read by LizardOverrideDynamicRelationship and LizardAttemptBite.
            if (source != null && source.owner is Creature)
            {
                Creature creature = source.owner as Creature;
                if (Main.isParasiteControlled(creature.abstractCreature))
                {
                    self.SetKillTag(creature.abstractCreature);
                    if (self.Template.CreatureRelationship(creature).type != Main.afraid && self.Template.CreatureRelationship(creature).type != Main.eats)
                    {
                        self.vars().setWantsToAttack(creature.abstractCreature, true);

                        // A yellow lizard in a pack passes the grudge on, unless the attacker
                        // leads that pack. If the leader is no longer among the members, the
                        // attacker is removed from the pack first; then every remaining member is
                        // marked to attack it.
                        if (self.Template.type == CreatureTemplate.Type.YellowLizard)
                        {
                            if (self.AI.yellowAI != null)
                            {
                                YellowAI yellowAI = self.AI.yellowAI;
                                if (yellowAI.pack != null && yellowAI.pack.PackLeader != creature.abstractCreature)
                                {
                                    bool leaderStillInPack = false;
                                    foreach (YellowAI.YellowPack.PackMember member in yellowAI.pack.members)
                                    {
                                        if (member.lizard == yellowAI.pack.PackLeader)
                                        {
                                            leaderStillInPack = true;
                                            break;
                                        }
                                    }
                                    if (!leaderStillInPack)
                                    {
                                        yellowAI.pack.RemoveLizard(creature.abstractCreature);
                                    }
                                    foreach (YellowAI.YellowPack.PackMember member in yellowAI.pack.members)
                                    {
                                        member.lizard.vars().setWantsToAttack(creature.abstractCreature, true);
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Code executed after everything else in the hook
            orig(self, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
        }

        /// <summary>
        /// Controlled lizards ignore social events entirely, since the empty branch drops them; all
        /// others pass to orig.
        /// </summary>
        public static void LizardSocialEvent(On.LizardAI.orig_SocialEvent orig, LizardAI self, SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem)
        {
            if (Main.isParasiteControlled(self.lizard))
            {

            }
            else orig(self, ID, subjectCrit, objectCrit, involvedItem);
        }

        /// <summary>
        /// Picks a relationship from a fixed order of tests, where the first match returns. Held by
        /// a controlled vulture means Attacks 1; Expedition mode with the unlock checked below
        /// against a controlled creature means Attacks 0.4; a pole mimic while
        /// Main.GraspsHasParasite(lizard) holds means Ignores. After those, a controlled lizard
        /// gets its own table, and any other lizard gets orig adjusted.
        /// </summary>
        public static CreatureTemplate.Relationship LizardOverrideDynamicRelationship(On.LizardAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, LizardAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            // Any grasp on this lizard whose grabber is the tracked creature, when that creature
            // is a controlled vulture, turns the lizard fully hostile to it.
            foreach (Creature.Grasp grasp in self.lizard.grabbedBy)
            {
                if (grasp != null && grasp.grabber == dRelation.trackerRep.representedCreature.realizedCreature && dRelation.trackerRep.representedCreature.realizedCreature is Vulture && Main.isParasiteControlled(dRelation.trackerRep.representedCreature))
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 1f);
            }

            // The second if is the body of the first, so every condition must hold: the Expedition
            // mod active, the tracked creature controlled, the game in Expedition mode and the
            // named unlock active.
            if (ModManager.Expedition && Main.isParasiteControlled(dRelation.trackerRep.representedCreature) && Main.game.rainWorld.ExpeditionMode)
            if (Expedition.ExpeditionGame.activeUnlocks.Contains("bur-hunted"))
            {
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.4f);
            }
            // The mimic must be realized for this rule to apply; an abstract pole mimic falls
            // through to the later tests.
            if (dRelation.trackerRep.representedCreature.creatureTemplate.type == CreatureTemplate.Type.PoleMimic && dRelation.trackerRep.representedCreature.realizedCreature != null && Main.GraspsHasParasite(self.lizard))
            {
                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
            }
            // A controlled lizard ignores small creatures, Slugcats, SlugNPCs and other controlled
            // creatures, and is set to eat, at a low 0.1, anything else.
            if (self != null && self.creature != null && Main.isParasiteControlled(self.creature))
            {
                if (!(!dRelation.trackerRep.representedCreature.creatureTemplate.smallCreature && dRelation.trackerRep.representedCreature.creatureTemplate.type != CreatureTemplate.Type.Slugcat && dRelation.trackerRep.representedCreature.creatureTemplate.type != MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC) || Main.isParasiteControlled(dRelation.trackerRep.representedCreature))
                {
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
                }
                else return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.1f);
            }
            else
            {
                // orig is evaluated first in this branch so the later tests can compare its type
                // and intensity.
                CreatureTemplate.Relationship orig_val = orig(self, dRelation);
                // Applies when the tracked creature is a realized Player that Main.isParasite
                // flags and this lizard knowsAboutParasite. Green and spit lizards ignore such a
                // player until that player has attacked them; types other than red, train, green
                // and spit fear it, at 1 if attacked and 0.1 if not.
                if (dRelation.trackerRep.representedCreature.realizedCreature is Player && Main.isParasite(dRelation.trackerRep.representedCreature.realizedCreature as Player) && Main.knowsAboutParasite(self.creature))
                {
                    if ((self.creature.creatureTemplate.type == CreatureTemplate.Type.GreenLizard || self.creature.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.SpitLizard) && !self.creature.vars().isAttackedBy(dRelation.trackerRep.representedCreature.realizedCreature as Player))
                    {
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0.25f);
                    }
                    else if (self.creature.creatureTemplate.type != CreatureTemplate.Type.RedLizard && self.creature.creatureTemplate.type != MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard && self.creature.creatureTemplate.type != CreatureTemplate.Type.GreenLizard && self.creature.creatureTemplate.type != DLCSharedEnums.CreatureTemplateType.SpitLizard)
                    {
                        if (self.creature.vars().isAttackedBy((dRelation.trackerRep.representedCreature.realizedCreature as Player)))
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 1f);
                        }
                        else
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 0.1f);
                        }
                    }
                    else
                    {
                        // Red and train lizards, and green or spit lizards that were attacked,
                        // reach this branch. They ignore the player (0.2) when it is dead or held
                        // by another creature's danger grasp, and otherwise eat it at 0.45.
                        if (dRelation.trackerRep.representedCreature.realizedCreature.dead || ((dRelation.trackerRep.representedCreature.realizedCreature as Player).dangerGraspTime > 0 && (dRelation.trackerRep.representedCreature.realizedCreature as Player).dangerGrasp != null && (dRelation.trackerRep.representedCreature.realizedCreature as Player).dangerGrasp.grabber != self.lizard))
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0.2f);
                        }
                        else
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.45f);
                        }
                    }
                }
                else
                {
                    // Below are tracked creatures that are not known parasite players. A
                    // controlled creature this lizard is marked to attack and that is alive
                    // becomes an Attacks 0.35 target.
                    if (Main.isParasiteControlled(dRelation.trackerRep.representedCreature))
                    {
                        if (self.creature.vars().wantsToAttack(dRelation.trackerRep.representedCreature) && dRelation.trackerRep.representedCreature.realizedCreature != null && !dRelation.trackerRep.representedCreature.realizedCreature.dead)
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.35f);
                        }
                        // A controlled pole mimic that is fully disguised (mimic exactly 1) is
                        // ignored at 0.1.
                        if (dRelation.trackerRep.representedCreature.realizedCreature is PoleMimic && (dRelation.trackerRep.representedCreature.realizedCreature as PoleMimic).mimic == 1f)
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0.1f);
                        }

                        // A controlled lizard that orig neither eats nor fears is attacked at 0.4
                        // when marked or half-eaten. Half-eaten ones frighten every lizard except
                        // red, green and spit ones, which return Afraid 1 instead.
                        if (orig_val.type != Main.eats && orig_val.type != Main.afraid && dRelation.trackerRep.representedCreature.realizedCreature is Lizard && (self.creature.vars().wantsToAttack(dRelation.trackerRep.representedCreature) || Main.creatureIsHalfEaten(dRelation.trackerRep.representedCreature.state)))
                        {
                            
                            if (Main.creatureIsHalfEaten(dRelation.trackerRep.representedCreature.state) && self.creature.creatureTemplate.type != CreatureTemplate.Type.RedLizard && self.creature.creatureTemplate.type != CreatureTemplate.Type.GreenLizard && self.creature.creatureTemplate.type != DLCSharedEnums.CreatureTemplateType.SpitLizard)
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 1f);
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.4f);
                        }
                        // When orig gives none of Eats, Afraid, Pack, Attacks or SocialDependent,
                        // yellow lizards attack at 0.125 and others become AgressiveRival at least
                        // 0.85. Example: orig AgressiveRival 0.9 stays 0.9; orig Ignores 0.3
                        // becomes AgressiveRival 0.85.
                        if (orig_val.type != CreatureTemplate.Relationship.Type.Eats && orig_val.type != CreatureTemplate.Relationship.Type.Afraid && orig_val.type != CreatureTemplate.Relationship.Type.Pack && orig_val.type != CreatureTemplate.Relationship.Type.Attacks && orig_val.type != CreatureTemplate.Relationship.Type.SocialDependent)
                        {
                            if (self.creature.creatureTemplate.type == CreatureTemplate.Type.YellowLizard)
                            {
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.125f);
                            }
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.AgressiveRival, orig_val.type == CreatureTemplate.Relationship.Type.AgressiveRival ? Mathf.Max(0.85f, orig_val.intensity) : 0.85f);
                        }
                    }
                    else
                    {
                        // Creatures that are not controlled only change when this lizard has
                        // marked them, which turns them into an Attacks 0.25 target.
                        if (self.creature.vars().wantsToAttack(dRelation.trackerRep.representedCreature))
                        {
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.25f);
                        }
                    }
                    // Every case not returned above keeps the game's own relationship.
                    return orig_val;
                }
            }
        }

        /// <summary>
        /// Replaces carrying when this lizard is controlled, or the held object is
        /// grabbedByParasite; otherwise orig runs. It keeps the held chunk at the head, runs the
        /// hold-and-bite on a creature's neck, drops things pulled too hard and throws held weapons
        /// on input.
        /// </summary>
        public static void LizardCarryObject(On.Lizard.orig_CarryObject orig, Lizard self, bool eu)
        {
            if (Main.isParasiteControlled(self.abstractCreature) || self.grasps[0].grabbed.grabbedByParasite())
            {
                PhysicalObject grabbed = self.grasps[0].grabbed;
                BodyChunk grabbedChunk = grabbed.bodyChunks[self.grasps[0].chunkGrabbed];

                // A conscious non-player creature held by its neck chunk is released at once, so
                // only unconscious or dead ones stay in a neck hold.
                if (grabbed is Creature && !(grabbed is Player) && (grabbed as Creature).Consious && (grabbed as Creature).getNeck() == grabbedChunk)
                {
                    self.LoseAllGrasps();
                }
                // The carry point lies one head segment (25 times headSize) in front of the head,
                // along the line from the middle chunk. Example: headSize 1.2 gives 30 units.
                float headSegLength = 25f * self.lizardParams.headSize;
                Vector2 headOffset = Custom.DirVec(self.bodyChunks[1].pos, self.mainBodyChunk.pos) * headSegLength;
                Vector2 goalPos = self.mainBodyChunk.pos + headOffset;
                // The relative velocity is taken before the held chunk's velocity is overwritten,
                // because the drop test below needs the pre-tick difference.
                Vector2 relativeVel = grabbedChunk.vel - self.mainBodyChunk.vel;

                // The held chunk moves with the head, and grasptime counts ticks held;
                // LizardUpdate resets it to 0 once nothing is held.
                grabbedChunk.vel = self.mainBodyChunk.vel;
                self.vars().grasptime++;

                // Weapons are turned perpendicular to the neck direction so they sit crosswise in
                // the jaws.
                if (grabbed is Weapon && self.graphicsModule != null)
                {
                    (grabbed as Weapon).setRotation = Custom.PerpendicularVector(self.mainBodyChunk.pos, (self.graphicsModule as LizardGraphics).head.pos);
                }

                // A living creature held by the neck gives a sound and bubble cue on tick 27.
                // Pressing pickup releases it: after at least 27 ticks it takes a double-strength
                // bite with stun bonus 10 and both bodies are flung by the same random 25-unit
                // vector; earlier, its stun is cleared instead.
                if (grabbed is Creature && !(grabbed as Creature).dead && grabbedChunk == (grabbed as Creature).getNeck())
                {
                    if (self.vars().grasptime == 27)
                    {
                        self.room.PlaySound(SoundID.Lizard_Lunge_Attack_Init, self.mainBodyChunk);
                        self.bubble = 30;
                        self.bubbleIntensity = 1f;
                    }
                    if (self.inputWithoutDiagonals != null && self.lastInputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.pckp && !self.lastInputWithoutDiagonals.Value.pckp)
                    {
                        self.LoseAllGrasps();
                        if (self.vars().grasptime >= 27)
                        {
                            Vector2 force = Custom.RNV() * 25f;
                            (grabbed as Creature).Violence(self.mainBodyChunk, null, (grabbed as Creature).mainBodyChunk.rotationChunk != null ? (grabbed as Creature).mainBodyChunk.rotationChunk : (grabbed as Creature).mainBodyChunk, null, Creature.DamageType.Bite, self.lizardParams.biteDamage * 2f, 10f);
                            // Main.creatureDeadOrDying decides whether the bitten creature is
                            // killed outright after the bite.
                            if (Main.creatureDeadOrDying(grabbed as Creature))
                            {
                                (grabbed as Creature).Die();
                            }
                            (grabbed as Creature).getNeck().vel += force;
                            self.mainBodyChunk.vel += force;
                            self.room.PlaySound(SoundID.Drop_Bug_Grab_Creature, self.mainBodyChunk);
                        }
                        else
                        {
                            (grabbed as Creature).stun = 0;
                        }
                    }
                }
                // Unless entering a shortcut or grabnodrop is still counting, the hold breaks when
                // relative momentum (speed difference times chunk mass) passes 30, or the chunk is
                // more than 70 plus its radius from the carry point. Example: a 0.5-mass chunk
                // lagging by 70 gives 35 and is dropped. LizardJumpModuleJump sets grabnodrop to
                // 10 at launch.
                if (self.enteringShortCut == null && self.vars().grabnodrop == 0 && (relativeVel.magnitude * grabbedChunk.mass > 30f || !Custom.DistLess(goalPos, grabbedChunk.pos, 70f + grabbedChunk.rad)))
                {
                    self.LoseAllGrasps();
                }
                else
                {
                    // Large non-player creatures not held by a live neck, after more than 6 ticks
                    // in the room and 6 ticks held, are joined to the head by a mass-weighted
                    // constraint instead of being moved straight to the carry point. The allowed
                    // gap shrinks to a tenth of a head segment.
                    if (grabbed is Creature && (grabbedChunk != (grabbed as Creature).getNeck() || (grabbed as Creature).dead) && !(grabbed is Player) && !(grabbed as Creature).Template.smallCreature && self.vars().timeinroom > 6 && self.vars().grasptime > 6)
                    {
                        headSegLength /= 10f;
                        if (!Custom.DistLess(goalPos, grabbedChunk.pos, headSegLength))
                        {
                            // ratio is the held chunk's share of the combined mass. The held chunk
                            // covers (1 - ratio) of the excess gap and the head the rest, toward
                            // each other. Example: held 1.0 and head 3.0 give ratio 0.25; with 8
                            // units of excess, the chunk moves 6 and the head 2.
                            float ratio = grabbedChunk.mass / (grabbedChunk.mass + self.mainBodyChunk.mass);
                            Vector2 pullDir = Custom.DirVec(grabbedChunk.pos, goalPos);
                            float dist = Vector2.Distance(grabbedChunk.pos, goalPos);

                            grabbedChunk.pos -= (headSegLength - dist) * pullDir * (1f - ratio);
                            grabbedChunk.vel -= (headSegLength - dist) * pullDir * (1f - ratio);
                            // goalFinal is goalPos moved by the held chunk's share, so the
                            // direction from one to the other is pullDir.
                            Vector2 goalFinal = goalPos + (headSegLength - dist) * pullDir * ratio;
                            Vector2 correctionDir = (goalPos - goalFinal).normalized;
                            self.mainBodyChunk.pos += (headSegLength - dist) * correctionDir * ratio;
                            self.mainBodyChunk.vel += (headSegLength - dist) * pullDir * ratio;
                        }
                    }
                    else
                    {
                        // Lighter objects, players and live neck holds are moved straight to the
                        // carry point.
                        grabbedChunk.MoveFromOutsideMyUpdate(eu, goalPos);
                    }
                }

                // The grasp is checked again because the release steps above may have cleared it.
                if (self.grasps[0] != null)
                {
                    // The held object is pushed out of the middle chunk so it does not sink into
                    // the lizard's body.
                    self.grasps[0].grabbed.PushOutOf(self.bodyChunks[1].pos, self.bodyChunks[1].rad, self.grasps[0].chunkGrabbed);
                }

                // A held weapon is thrown on a fresh throw press while pickup is held or the
                // lizard is jumping. Strength is the head velocity along the aim, in units of
                // baseSpeed; under 2 nothing happens. Example: baseSpeed 5 and 15 along the aim
                // give 3, thrown at force 1 but without the extras that need more than 3.
                if (self.grasps[0] != null && self.grasps[0].grabbed is Weapon)
                {
                    if ((self.getInput()[0].pckp || self.animation == Lizard.Animation.Jumping) && self.getInput()[0].thrw && !self.getInput()[1].thrw)
                    {
                        Vector2? aim = self.Aim();
                        float throwSpeed = Vector2.Dot(aim.Value, self.mainBodyChunk.vel / self.lizardParams.baseSpeed);
                        
                        Main.CustomLog(throwSpeed);

                        if (throwSpeed > 2f)
                        {
                            (self.grasps[0].grabbed as Weapon).Thrown(self, self.grasps[0].grabbed.firstChunk.pos, null, new IntVector2(self.getInput()[0].x, self.getInput()[0].y), throwSpeed / 3f, eu);
                            // Throws above 3 also bounce off floors for 30 frames, make spears
                            // always stick in walls and stop the weapon passing through floors.
                            if (throwSpeed > 3f)
                            {
                                (self.grasps[0].grabbed as Weapon).floorBounceFrames = 30;
                                if (self.grasps[0].grabbed is Spear)
                                {
                                    (self.grasps[0].grabbed as Spear).alwaysStickInWalls = true;
                                }
                                self.grasps[0].grabbed.firstChunk.goThroughFloors = false;
                            }
                            self.LoseAllGrasps();
                        }
                    }
                }
            }
            else orig(self, eu);
            
        }

        /// <summary>
        /// A controlled lizard wants to bite every target, so the game's bite logic is never held
        /// back by AI preference.
        /// </summary>
        public static bool LizardOverrideBiteWant(On.LizardAI.orig_DoIWantToBiteThisCreature orig, LizardAI self, Tracker.CreatureRepresentation target)
        {
            if (self.creature != null && Main.isParasiteControlled(self.creature))
            {
                return true;
            }
            else
            {
                return orig(self, target);
            }
        }

        /// <summary>
        /// orig always runs first; control only adds permission to hold with the tongue, never
        /// takes it away.
        /// </summary>
        public static bool LizardAIDoIWantToHoldThisWithMyTongue(On.LizardAI.orig_DoIWantToHoldThisWithMyTongue orig, LizardAI self, BodyChunk chunk)
        {
            return orig(self, chunk) || Main.isParasiteControlled(self.creature);
        }

        /// <summary>
        /// Finds the block in LizardTongue.LashOut that, for blue lizards, adds velocity to the
        /// lizard's middle chunk from local 0 and lashOutSpeed. A delegate placed before it can
        /// jump past it. When the pattern is not found, the method is left as is and only a line is
        /// added to Main.runtimelogs.
        /// </summary>
        public static void ILLizardTongueLashOut(ILContext context)
        {
            ILCursor cursor = new ILCursor(context);

            if (!cursor.TryGotoNext(
                    i => i.MatchLdarg(0),
                    i => i.MatchLdfld<LizardTongue>("lizard"),
                    i => i.MatchCallvirt<Creature>("get_Template"),
                    i => i.MatchLdfld<CreatureTemplate>("type"),
                    i => i.MatchLdsfld<CreatureTemplate.Type>("BlueLizard"),
                    i => i.Match(OpCodes.Call),
                    i => i.MatchBrfalse(out _),
                    i => i.MatchLdarg(0),
                    i => i.MatchLdfld<LizardTongue>("lizard"),
                    i => i.MatchCallvirt<PhysicalObject>("get_bodyChunks"),
                    i => i.MatchLdcI4(1),
                    i => i.MatchLdelemRef(),
                    i => i.MatchDup(),
                    i => i.MatchLdfld<BodyChunk>("vel"),
                    i => i.MatchLdloc(0),
                    i => i.MatchLdarg(0),
                    i => i.MatchLdfld<LizardTongue>("lashOutSpeed")))
            {
                Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR LIZARD TONGUE LASH OUT!";
            }
            else
            {
                // The label is created now but placed later, after the cursor is moved past the
                // original instructions to skip.
                ILLabel afterOriginal = cursor.DefineLabel();

                // The delegate gets the tongue (argument 0) and local 0, the same vector the
                // matched block reads, as its two parameters.
                cursor.Emit(OpCodes.Ldarg_0);
                cursor.Emit(OpCodes.Ldloc_0);
                // For a controlled ZoopLizard, the middle chunk is pushed back by three times the
                // lash vector and true is returned; every other lizard gets false and runs the
                // original code.
                cursor.EmitDelegate<Func<LizardTongue, Vector2, bool>>((self, vector) =>
                {
                    if (Main.isParasiteControlled(self.lizard) && self.lizard.Template.type == DLCSharedEnums.CreatureTemplateType.ZoopLizard)
                    {
                        self.lizard.bodyChunks[1].vel -= vector * 3f;
                        return true;
                    }
                    return false;
                });
                // On true, the branch jumps to the label, skipping the original block.
                cursor.Emit(OpCodes.Brtrue, afterOriginal);

                // The cursor is still at the first matched instruction after emitting, so the
                // label lands 33 instructions further on. That count is tied to the exact
                // instruction layout of LashOut, so any change there moves the jump target.
                cursor.Index += 33;
                cursor.MarkLabel(afterOriginal);
            }
        }

        /// <summary>
        /// Finds the statement in LizardTongue.Update that stores the chunk from
        /// TraceProjectileAgainstBodyChunks, called with no tracer, into attached. For a controlled
        /// lizard it runs its own trace in that statement's place. A failed match only logs to
        /// Main.runtimelogs.
        /// </summary>
        public static void ILLizardTongueUpdate(ILContext context)
        {
            ILCursor cursor = new ILCursor(context);

            if (!cursor.TryGotoNext(
                   i => i.MatchLdarg(0),
                   i => i.MatchLdnull(),
                   i => i.MatchLdarg(0),
                   i => i.MatchLdfld<LizardTongue>("lizard"),
                   i => i.MatchLdfld<UpdatableAndDeletable>("room"),
                   i => i.MatchLdarg(0),
                   i => i.MatchLdfld<LizardTongue>("lastPos"),
                   i => i.MatchLdarg(0),
                   i => i.MatchLdflda<LizardTongue>("pos"),
                   i => i.MatchLdcR4(3f),
                   i => i.Match(OpCodes.Ldc_I4_M1),
                   i => i.MatchLdarg(0),
                   i => i.MatchLdfld<LizardTongue>("lizard"),
                   i => i.MatchLdcI4(0),
                   i => i.MatchCall("SharedPhysics", "TraceProjectileAgainstBodyChunks"),
                   i => i.MatchLdfld<SharedPhysics.CollisionResult>("chunk"),
                   i => i.MatchStfld<LizardTongue>("attached")))
            {
                Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR LIZARD TONGUE UPDATE!";
            }
            else
            {
                ILLabel afterOriginal = cursor.DefineLabel();

                // Argument 0 (the tongue) is passed as the delegate's only parameter.
                cursor.Emit(OpCodes.Ldarg_0);

                cursor.EmitDelegate<Func<LizardTongue, bool>>((self) =>
                {
                    if (Main.isParasiteControlled(self.lizard))
                    {
                        // Holding pickup sets the flag LizardCtrlTongueTracer.HitThisObject reads,
                        // letting the tongue pass through creatures of 0.2 mass or more during
                        // this trace.
                        Main.lizTongueIgnoreCreatures = self.lizard.inputWithDiagonals != null && self.lizard.inputWithDiagonals.Value.pckp;
                        Main.lizTongueTracer.lizard = self.lizard;
                        // The replacement trace uses the shared tracer and 6.5 in place of the
                        // original 3 for its float argument, and stores the result chunk in
                        // attached just as the skipped code did.
                        self.attached = SharedPhysics.TraceProjectileAgainstBodyChunks(Main.lizTongueTracer, self.lizard.room, self.lastPos, ref self.pos, 6.5f, -1, self.lizard, false).chunk;
                        return true;
                    }
                    return false;
                });
                cursor.Emit(OpCodes.Brtrue, afterOriginal);

                // The 17 matched instructions are exactly the original statement, so the label
                // sits on the instruction after it.
                cursor.Index += 17;
                cursor.MarkLabel(afterOriginal);
            }
        }

        /// <summary>
        /// Runs before the game's lizard update. It counts down the bite cooldown, runs neck-snap
        /// handling, recovers jump charges and shows overheat effects, tunes the tongue and
        /// struggles when grabbed. The shared template's wormgrass flag is set for this call and
        /// restored after orig.
        /// </summary>
        public static void LizardUpdate(On.Lizard.orig_Update orig, Lizard self, bool eu)
        {
            Main.ParasiteVariables vars = self.vars();
            // LizardBite sets bitecooldown to 10 and refuses to bite while it is nonzero, so a
            // lizard bites at most once every 10 ticks.
            if (vars.bitecooldown > 0)
            {
                vars.bitecooldown--;
            }

            bool isControlled = Main.isParasiteControlled(self);
            // The template flag is saved here because the controlled branch overwrites it on the
            // template that other lizards share; it is restored after orig.
            bool wormgrassTilesIgnored = self.abstractCreature.creatureTemplate.wormgrassTilesIgnored;

            // Neck-snap handling runs for controlled lizards of any type, and for red, green, spit
            // and train lizards even when not controlled.
            if (isControlled || self.Template.type == CreatureTemplate.Type.RedLizard || self.Template.type == CreatureTemplate.Type.GreenLizard || self.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard || self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard)
            {
                self.vars().NeckSnapUpdate(self, eu);
            }
            // Jump charges come back one at a time, up to 10, while the lizard has footing
            // (gravity off) or swims above 0.5 and is not crouching to jump. The cooldown drops 1
            // per tick and each refill resets it to 30. Example: from 3 charges, roughly 210 ticks
            // restore all 10; LizardJumpModuleInitiateJump sets the cooldown to 40, which pauses
            // recovery.
            if (self.vars().cyanlizardJumpLimit < 10 && self.animation != Lizard.Animation.PrepareToJump && (!self.applyGravity || self.swim > 0.5f))
            {
                self.vars().cyanlizardJumpCooldown--;
                if (self.vars().cyanlizardJumpCooldown <= 0f)
                {
                    self.vars().cyanlizardJumpCooldown = 30f;
                    self.vars().cyanlizardJumpLimit++;
                }
            }

            // Under 5 charges the middle chunk gives off random smoke (25% per tick) and sparks
            // (50%); LizardJumpModuleJump explodes the lizard when charges run out.
            if (self.vars().cyanlizardJumpLimit < 5)
            {
                if (UnityEngine.Random.value < 0.25f)
                {
                    self.room.AddObject(new Explosion.ExplosionSmoke(self.bodyChunks[1].pos, Custom.RNV() * 3f * UnityEngine.Random.value, 1f));
                }
                if (UnityEngine.Random.value < 0.5f)
                {
                    self.room.AddObject(new Spark(self.bodyChunks[1].pos, Custom.RNV() * 2.5f, Color.Lerp(UnityEngine.Color.white, self.ShortCutColor(), 0.5f), null, 4, 8));
                }
            }

            if (isControlled)
            {
                if (self.tongue != null)
                {
                     // Bites through the tongue affect objects only while the tongue is attached.
                     self.tongue.biteInanimate = (self.tongue.state == LizardTongue.State.Attatched || self.tongue.state == LizardTongue.State.AttachedInSmallObject);
                    // Controlled lizards other than red ones never release the tongue on their
                    // own, and always release it when asked.
                    if (self.Template.type != CreatureTemplate.Type.RedLizard) self.tongue.involuntaryReleaseChance = 0f;
                    self.tongue.voluntaryReleaseChance = 1f;
                    // A controlled ZoopLizard gets zero detach distances and a lash speed of 50.
                    // Its retraction is timed here: the delay is held at 7 while lashing out and,
                    // while retracting, capped at 7 and counted down, hiding the tongue with a
                    // sound on reaching 0. A retract therefore lasts at most 7 ticks.
                    if (self.Template.type == DLCSharedEnums.CreatureTemplateType.ZoopLizard)
                    {
                        self.tongue.detatchMinDistanceCreature = 0f;
                        self.tongue.detatchMinDistanceTerrain = 0f;
                        self.tongue.lashOutSpeed = 50f;
                        if (self.tongue.state == LizardTongue.State.LashingOut)
                        {
                            self.tongue.delay = 7;
                        }
                        else
                        {
                            if (self.tongue.state == LizardTongue.State.Retracting)
                            {
                                if (self.tongue.delay > 7) self.tongue.delay = 7;
                                self.tongue.delay--;
                                if (self.tongue.delay <= 0)
                                {
                                    self.room.PlaySound(SoundID.Lizard_Tongue_Go_Back_In_Mouth, self.mainBodyChunk);
                                    self.tongue.state = LizardTongue.State.Hidden;
                                }
                            }
                            else
                            {
                                self.tongue.delay = 0;
                            }
                        }
                    }
                }

                
                // The counter is cleared every tick, so this count never builds up while the
                // lizard is controlled.
                self.grabbedAttackCounter = 0;
                // This sets the flag on the shared template for this lizard's own update only; it
                // is put back after the original update.
                self.abstractCreature.creatureTemplate.wormgrassTilesIgnored = true;

                // A player-controlled lizard struggles while unconscious, alive, stunned below 35
                // and held by anything but a leech, with pacifiedGrabTime under 22. A vulture's
                // grip stops the struggle, except for red and green lizards, and train lizards
                // always struggle.
                if (self.abstractCreature.controlled && !self.Consious && !self.dead && self.stun < 35 && self.grabbedBy != null && self.grabbedBy.Count > 0 && !(self.grabbedBy[0].grabber is Leech) && vars.pacifiedGrabTime < 22 && 
                    (!(self.grabbedBy[0].grabber is Vulture && self.Template.type != CreatureTemplate.Type.RedLizard && self.Template.type != CreatureTemplate.Type.GreenLizard) || self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard))
                {
                    // Each struggling tick eases the forced jaw shut by 1/24 and opens the jaw by
                    // 0.1 plus 0.1 times health, and every chunk jitters by up to 6 times health.
                    // Example: health 0.5 gives jaw +0.15 and up to 3 units of jitter.
                    self.jawForcedShut = Mathf.Max(0f, self.jawForcedShut - 0.041666668f);
                    self.JawOpen += 0.1f + 0.1f * self.LizardState.health;
                    for (int k = 0; k < self.bodyChunks.Length; k++)
                    {
                        self.bodyChunks[k].vel += Custom.RNV() * UnityEngine.Random.value * 6f * self.LizardState.health;
                    }
                    // A fresh pickup press with the jaw ready bites the grabber, but only above
                    // half health, for red lizards at any health, or for train lizards. The double
                    // negation reduces to health above 0.5 or a red lizard.
                    if (self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.pckp && !self.lastInputWithoutDiagonals.Value.pckp && self.JawReadyForBite && (!(!(self.LizardState.health > 0.5) && !(self.Template.type == CreatureTemplate.Type.RedLizard)) || self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard))
                    {
                        self.DamageAttackClosestChunk(self.grabbedBy[0].grabber);
                    }
                }
            }

            // Clearing grasptime when nothing is held makes the 27-tick neck-bite timer in
            // LizardCarryObject start from zero for every new hold.
            if (self.vars().grasptime > 0 && self.grasps[0] == null) self.vars().grasptime = 0;

            // orig runs with the wormgrass flag still set, which is why the restore comes after
            // it.
            orig(self, eu);
            self.abstractCreature.creatureTemplate.wormgrassTilesIgnored = wormgrassTilesIgnored;
        }

        /// <summary>
        /// Returns the launch velocity for a controlled jump. It starts from the normalized aim, or
        /// (±1, 0.25) facing the body's horizontal direction for a long jump, stretches y by 1.11,
        /// boosts red lizards by 1.15, and scales by 20 for spit lizards, 18 for long jumps and 10
        /// otherwise. Example: straight up gives (0, 11.1); a long jump to the right gives about
        /// (17.46, 4.85).
        /// </summary>
        public static Vector2 JumpForce(this Lizard self)
        {
            Vector2 aim = self.vars().aim.normalized;
            if (self.vars().longjump) aim.Set((self.mainBodyChunk.Rotation.x < 0f) ? -1f : 1f, 0.25f);
            Vector2 launch = aim.normalized;
            launch.Set(launch.x, launch.y * 1.11f);
            if (self.Template.type == CreatureTemplate.Type.RedLizard) launch *= 1.15f;
            return launch * (self.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard ? 20f : self.vars().longjump ? 18f : 10f);
        }

        public static float LizardAICurrentPlayerAggression(On.LizardAI.orig_CurrentPlayerAggression orig, LizardAI self, AbstractCreature player)
        {
            // Only controlled lizards are changed; for all others orig sets aggression as usual.
            if (Main.isParasiteControlled(self.lizard))
            {
                // Disable aggression towards players
                return 0f;
            }
            return orig(self, player);
        }

        /// <summary>
        /// For a controlled lizard, the game's jump-finder launch is replaced by a direct switch
        /// into the PrepareToJump crouch that LizardActAnimation runs. The jump argument is not
        /// read in this branch, so the caller must set jumpdir beforehand, as
        /// LizardJumpModuleUpdate does.
        /// </summary>
        public static void LizardJumpModuleInitiateJump(On.LizardJumpModule.orig_InitiateJump orig, LizardJumpModule self, LizardJumpModule.JumpFinder jump, bool chainJump)
        {
            if (!Main.isParasiteControlled(self.lizard))
            {
                orig(self, jump, chainJump);
            }
            else
            {

                // The crouch only starts with some footing (gripping legs, a grip point or
                // swimming), outside Jumping and PrepareToJump, with no vine grab in progress or
                // pending, and with shortcutDelay under 2.
                if (!((self.lizard.LegsGripping != 0 || self.lizard.gripPoint.HasValue || self.lizard.swim > 0f) && self.lizard.animation != Lizard.Animation.Jumping && self.lizard.animation != Lizard.Animation.PrepareToJump && self.lizard.vars().vineGrabDelay == 0 && !self.lizard.vars().vineGrabbing) || self.lizard.shortcutDelay >= 2)
                {
                    return;
                }
                // Power starts at 0 and the middle chunk's position becomes the anchor
                // LizardActAnimation pulls toward. The default crouch lasts 10 ticks, and the
                // 40-tick cooldown holds off charge recovery in LizardUpdate.
                self.lizard.vars().cyanlizardjumppower = 0f;
                self.lizard.vars().jumpstartpos = self.lizard.bodyChunks[1].pos;
                self.lizard.EnterAnimation(Lizard.Animation.PrepareToJump, true);
                self.lizard.timeToRemainInAnimation = 10;
                self.lizard.movementAnimation = null;
                self.lizard.vars().cyanlizardJumpCooldown = 40f;
                // Spit lizards crouch for 45 ticks with a faint bubble and a lunge sound, giving
                // the slower, heavier leap that JumpForce scales by 20.
                if (self.lizard.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard)
                {
                    self.lizard.timeToRemainInAnimation = 45;
                    self.lizard.bubble = 3;
                    self.lizard.bubbleIntensity = 0.1f;
                    self.room.PlaySound(SoundID.Lizard_Prepare_Lunge_Attack_Init, self.lizard.mainBodyChunk);
                }
                // Lizards built with a jump module also crouch for 45 ticks. Their charge sound
                // needs active upkeep, which LizardJumpModuleUpdate keeps up while preparing or
                // jumping and fades out otherwise.
                if (self.lizard.vars().lizardHasJumpModule)
                {
                    self.lizard.timeToRemainInAnimation = 45;
                    self.chargeSound = self.room.PlaySound(SoundID.Cyan_Lizard_Prepare_Powerful_Jump, self.lizard.mainBodyChunk);
                    self.chargeSound.requireActiveUpkeep = true;
                }
                // The lounge direction is taken from jumpdir as it stands now; the crouch keeps
                // updating jumpdir for normal jumps.
                self.lizard.loungeDir = self.lizard.vars().jumpdir.normalized;
                self.jumpCounter = 0;
            }
        }

        /// <summary>
        /// For a controlled lizard, adds a paddling motion to the limbs before orig while swimming,
        /// a sideways body wave to the draw positions after orig, and pins the head to a held
        /// non-creature object. Uncontrolled lizards use orig only.
        /// </summary>
        public static void LizardGraphicsUpdate(On.LizardGraphics.orig_Update orig, LizardGraphics self)
        {
            if (!Main.isParasiteControlled(self.lizard))
            {
                orig(self);
            }
            else
            {
                for (int i = 0; i < self.limbs.Length; i++)
                {
                    if (self.lizard.Consious && self.lizard.swim > 0.5f)
                    {
                        if (self.lizard.Template.type != CreatureTemplate.Type.Salamander && self.lizard.Template.type != DLCSharedEnums.CreatureTemplateType.EelLizard)
                        {
                            if (!self.lizard.salamanderLurk)
                            {
                                Vector2 bodyDir = Custom.DirVec(self.drawPositions[2, 0], self.drawPositions[0, 0]);
                                Vector2 sideDir = Custom.PerpendicularVector(Custom.DirVec(self.drawPositions[2, 0], self.drawPositions[0, 0]));
                                // Each limb's phase is spread by its index over the limb count and
                                // advanced by breath. Example: four limbs at breath 0 sit at
                                // phases 0, 0.25, 0.5 and 0.75, a quarter cycle apart. On the
                                // positive half of the sine a limb is damped to 0.7 and drawn a
                                // fifth of the way toward a point beside the body axis, 5 units to
                                // alternating sides; on the negative half it gets a sideways push
                                // of up to 1.5.
                                float phase = (float)i / (float)self.limbs.Length + self.breath * 1.5f;
                                self.limbs[i].vel += bodyDir * Mathf.Sin(phase * Mathf.PI * 2f) * 3f;
                                if (Mathf.Sin(phase * Mathf.PI * 2f) > 0f)
                                {
                                    self.limbs[i].vel *= 0.7f;
                                    self.limbs[i].vel += (Custom.ClosestPointOnLine(self.drawPositions[1, 0] - bodyDir, self.drawPositions[1, 0] + bodyDir, self.limbs[i].pos) + sideDir * ((i % 2 == 0) ? -5f : 5f) - self.limbs[i].pos) / 5f;
                                }
                                else
                                {
                                    self.limbs[i].vel += sideDir * (0.5f + 0.5f * Mathf.Cos(phase * Mathf.PI * 2f)) * 1.5f * ((i % 2 == 0) ? -1f : 1f);
                                }
                            }
                        }
                        else
                        {
                            // Salamanders and eel lizards only sway their limbs along x by swim
                            // times 0.5. Without smoothenLegMovement the per-limb phase spread is
                            // cut to a tenth, so the legs move almost together.
                            self.limbs[i].vel.x += Mathf.Sin(((float)i / self.limbs.Length * (self.lizard.lizardParams.smoothenLegMovement ? 1f : 0.1f) + self.breath * 2f) * Mathf.PI * 2f) * self.lizard.swim * 0.5f;
                        }
                    }
                }
                orig.Invoke(self);
                if (self.lizard.Consious && self.lizard.swim > 0.5f && !self.lizard.salamanderLurk)
                {
                    if (self.lizard.Template.type != CreatureTemplate.Type.Salamander && self.lizard.Template.type != DLCSharedEnums.CreatureTemplateType.EelLizard)
                    {
                        Vector2 swimPerp = Custom.PerpendicularVector(Custom.DirVec(self.lizard.bodyChunks[2].pos, self.lizard.bodyChunks[0].pos));
                        // Head, middle and tail draw positions sway sideways at three times the
                        // breath rate, with phase offsets 0, 0.4 and 0.8 and amplitudes 3.5, 3 and
                        // 2 times swim, so the wave travels down the body and shrinks toward the
                        // tail.
                        self.drawPositions[0, 0] += swimPerp * Mathf.Sin(self.breath * Mathf.PI * 2f * 3f) * 3.5f * self.lizard.swim;
                        self.drawPositions[1, 0] += swimPerp * Mathf.Sin((self.breath + 0.4f) * Mathf.PI * 2f * 3f) * 3f * self.lizard.swim;
                        self.drawPositions[2, 0] += swimPerp * Mathf.Sin((self.breath + 0.8f) * Mathf.PI * 2f * 3f) * 2f * self.lizard.swim;
                    }
                }
                // A held object that is not a creature pins the drawn head onto the held chunk, so
                // the object looks held in the mouth.
                if (self.lizard.grasps[0] != null && self.lizard.grasps[0].grabbed != null && !(self.lizard.grasps[0].grabbed is Creature))
                {
                    self.head.pos = self.lizard.grasps[0].grabbed.bodyChunks[self.lizard.grasps[0].chunkGrabbed].pos;
                }
            }
        }

        /// <summary>
        /// Launches a controlled lizard's jump. Lizards without a jump module use JumpForce with a
        /// normal or super jump sound. Jump-module lizards use the charge power, which sets the
        /// sound, the charge cost, smoke and light effects, and the speed aim times 55 times power;
        /// at zero charges they explode and die. Both snap the body to the start tile and give
        /// every chunk the jump velocity.
        /// </summary>
        public static void LizardJumpModuleJump(On.LizardJumpModule.orig_Jump orig, LizardJumpModule self)
        {
            if (Main.isParasiteControlled(self.lizard))
            {
                if (!self.lizard.vars().longjump)
                {
                    self.lizard.vars().jumpdir = JumpForce(self.lizard);
                }
                // grabnodrop stops LizardCarryObject from dropping a held object during the
                // violent launch; jumpstartpos is refreshed from the middle chunk for the
                // placement below.
                self.lizard.vars().grabnodrop = 10;
                self.lizard.vars().jumpstartpos = self.lizard.bodyChunks[1].pos;
                if (!self.lizard.vars().lizardHasJumpModule)
                {
                    self.room.PlaySound((!self.lizard.vars().longjump && self.lizard.Template.type != DLCSharedEnums.CreatureTemplateType.SpitLizard) ? SoundID.Slugcat_Normal_Jump : SoundID.Slugcat_Super_Jump, self.lizard.mainBodyChunk, false, 2f, 1f);
                }
                else
                {
                    // Power over 0.75 is a powerful jump costing two charges when MSC is active,
                    // over 0.25 a medium jump costing one, anything less a small free jump. Under
                    // 5 charges an ignite sound plays, louder as charges drop: volume 1 - charges
                    // / 5, so 3 charges give 0.4.
                    if (self.lizard.vars().cyanlizardjumppower > 0.75f)
                    {
                        self.room.PlaySound(SoundID.Cyan_Lizard_Powerful_Jump, self.lizard.mainBodyChunk);
                        if (ModManager.MSC)
                        {
                            self.lizard.vars().cyanlizardJumpLimit -= 2;
                            if (self.lizard.vars().cyanlizardJumpLimit < 5)
                            {
                                self.room.PlaySound(SoundID.Fire_Spear_Ignite, self.lizard.mainBodyChunk, false, 1f - self.lizard.vars().cyanlizardJumpLimit / 5f, 1f);
                            }
                        }
                    }
                    else if (self.lizard.vars().cyanlizardjumppower > 0.25f)
                    {
                        self.room.PlaySound(SoundID.Cyan_Lizard_Medium_Jump, self.lizard.mainBodyChunk);
                        if (ModManager.MSC)
                        {
                            self.lizard.vars().cyanlizardJumpLimit--;
                            if (self.lizard.vars().cyanlizardJumpLimit < 5)
                            {
                                self.room.PlaySound(SoundID.Fire_Spear_Ignite, self.lizard.mainBodyChunk, false, 1f - self.lizard.vars().cyanlizardJumpLimit / 5f, 1f);
                            }
                        }
                    }
                    else
                    {
                        self.room.PlaySound(SoundID.Cyan_Lizard_Small_Jump, self.lizard.mainBodyChunk);
                    }
                    // Example: a full charge (power 1) launches at 55; the 0.375 airborne jump
                    // from LizardJumpModuleUpdate launches at about 20.6.
                    self.lizard.vars().jumpdir = self.lizard.vars().aim.normalized * 55f * self.lizard.vars().cyanlizardjumppower;


                    // Seven smoke puffs spray back from the start point, faster and bigger with
                    // power. Between 1 and 1 + power times 10 bubbles appear (the loop counts down
                    // to 0 inclusive), and a light and shock wave sit just behind the launch.
                    if (self.lizard.graphicsModule != null)
                    {
                        Vector2 jumpstartpos = self.lizard.vars().jumpstartpos;
                        if (self.smoke == null)
                        {
                            self.smoke = new Smoke.CyanLizardSmoke(self.room);
                            self.room.AddObject(self.smoke);
                        }
                        for (int i = 0; i < 7; i++)
                        {
                            self.smoke.EmitSmoke(jumpstartpos, -self.lizard.vars().jumpdir * UnityEngine.Random.value * 0.5f + Custom.RNV() * Mathf.Lerp(6f, 23f, self.lizard.vars().cyanlizardjumppower), self.lizard.graphicsModule as LizardGraphics, true, Mathf.Lerp(30f, 140f, self.lizard.vars().cyanlizardjumppower));
                        }
                        for (int j = (int)(self.lizard.vars().cyanlizardjumppower * 10f * UnityEngine.Random.value); j >= 0; j--)
                        {
                            self.room.AddObject(new LizardBubble((self.lizard.graphicsModule as LizardGraphics), 1f, 0f, self.lizard.vars().cyanlizardjumppower * 10f));
                        }
                        self.room.AddObject(new LizardJumpModule.JumpLight(jumpstartpos - self.lizard.vars().jumpdir.normalized * 10f, self.lizard.graphicsModule as LizardGraphics, self.lizard.vars().cyanlizardjumppower));
                        self.room.AddObject(new ShockWave(jumpstartpos - self.lizard.vars().jumpdir.normalized * 15f, Mathf.Lerp(40f, 120f, self.lizard.vars().cyanlizardjumppower), 0.07f, 6 + (int)(self.lizard.vars().cyanlizardjumppower * 4f), false));
                    }
                    // Running out of charges sets off an explosion at the tail chunk: a soot mark,
                    // lights, spikes, a shock wave, sparks, screen shake, a sound and loud noise,
                    // then the lizard dies. The jump placement below still runs on the dead body.
                    if (self.lizard.vars().cyanlizardJumpLimit <= 0)
                    {
                        Vector2 pos = self.lizard.bodyChunks[2].pos;
                        self.room.AddObject(new SootMark(self.room, pos, 80f, true));
                        self.room.AddObject(new Explosion(self.room, self.lizard, pos, 7, 350f, 26.2f, 2f, 280f, 0.35f, self.lizard, 0.7f, 160f, 1f));
                        self.room.AddObject(new Explosion.ExplosionLight(pos, 280f, 1f, 7, self.lizard.ShortCutColor()));
                        self.room.AddObject(new Explosion.ExplosionLight(pos, 230f, 1f, 3, new Color(1f, 1f, 1f)));
                        self.room.AddObject(new ExplosionSpikes(self.room, pos, 14, 30f, 9f, 7f, 170f, self.lizard.ShortCutColor()));
                        self.room.AddObject(new ShockWave(pos, 430f, 0.045f, 5, false));
                        for (int i = 0; i < 25; i++)
                        {
                            Vector2 sparkDir = Custom.RNV();
                            // Each spark burst is aimed away from solid tiles: reversed when 20
                            // units ahead is solid and behind is open, or replaced by a new random
                            // direction, unchecked, when both are solid.
                            if (self.room.GetTile(pos + sparkDir * 20f).Solid)
                            {
                                if (!self.room.GetTile(pos - sparkDir * 20f).Solid)
                                {
                                    sparkDir *= -1f;
                                }
                                else
                                {
                                    sparkDir = Custom.RNV();
                                }
                            }
                            for (int l = 0; l < 3; l++)
                            {
                                self.room.AddObject(new Spark(pos + sparkDir * Mathf.Lerp(30f, 60f, UnityEngine.Random.value), sparkDir * Mathf.Lerp(7f, 38f, UnityEngine.Random.value) + Custom.RNV() * 20f * UnityEngine.Random.value, Color.Lerp(UnityEngine.Color.white, new Color(1f, 1f, 1f), UnityEngine.Random.value), null, 11, 28));
                            }
                            self.room.AddObject(new Explosion.FlashingSmoke(pos + sparkDir * 40f * UnityEngine.Random.value, sparkDir * Mathf.Lerp(4f, 20f, Mathf.Pow(UnityEngine.Random.value, 2f)), 1f + 0.05f * UnityEngine.Random.value, new Color(1f, 1f, 1f), UnityEngine.Color.white, UnityEngine.Random.Range(3, 11)));
                        }
                        self.room.ScreenMovement(new Vector2?(pos), default(Vector2), 1.3f);
                        self.room.PlaySound(SoundID.Bomb_Explode, pos);
                        self.room.InGameNoise(new Noise.InGameNoise(pos, 9000f, self.lizard, 1f));
                        self.lizard.Die();
                    }
                }
                // Every chunk is set (a lerp factor of 1) on the centre of the start tile, spread
                // along jumpdir: head 8 ahead, middle on it, tail 8 behind. The whole body is then
                // shifted so the middle chunk sits one tick of travel, jumpdir, beyond the start,
                // and every chunk moves at jumpdir. Example: jumpdir (0, 11.1) puts the head 19.1
                // above the tile centre.
                Vector2 startTile = self.room.MiddleOfTile(self.lizard.vars().jumpstartpos);
                for (int k = 0; k < self.lizard.bodyChunks.Length; k++)
                {
                    self.lizard.bodyChunks[k].pos = Vector2.Lerp(self.lizard.bodyChunks[k].pos, startTile + self.lizard.vars().jumpdir.normalized * (1 - k) * 8f, 1f);
                }
                Vector2 offset = startTile + self.lizard.vars().jumpdir - self.lizard.bodyChunks[1].pos;
                for (int k = 0; k < self.lizard.bodyChunks.Length; k++)
                {
                    self.lizard.bodyChunks[k].pos += offset;
                    self.lizard.bodyChunks[k].vel = self.lizard.vars().jumpdir;
                }
                // This flag makes LizardAct require 10 ticks on walkable terrain before gravity
                // switches off again, and zeroing the footing counter keeps gravity on from the
                // first airborne tick.
                self.lizard.vars().jumpfootingcounterreduce = true;
                self.lizard.movementAnimation = null;
                self.lizard.inAllowedTerrainCounter = 0;
                self.jumpCounter = 0;
                self.addDelay = 20;
                self.lizard.gripPoint = null;
                self.spin = 0;
            }
            else orig(self);
        }


        /// <summary>
        /// Each airborne tick steers the head toward the aim and the tail away, with a force of 2
        /// fading to 0 between ticks 10 and 60 (1 at tick 35). The jump ends after tick 15 once any
        /// chunk is on a tile the lizard can use, or at once on a grip point; all chunks then lose
        /// 35% of their speed.
        /// </summary>
        public static void LizardJumpModuleJumpingUpdate(On.LizardJumpModule.orig_JumpingUpdate orig, LizardJumpModule self)
        {
            if (Main.isParasiteControlled(self.lizard))
            {
                self.jumpCounter++;
                self.lizard.inAllowedTerrainCounter = 0;
                self.lizard.bodyChunks[0].vel += Custom.DirVec(self.lizard.bodyChunks[1].pos, self.lizard.bodyChunks[1].pos + self.lizard.vars().aim) * Custom.LerpMap(self.jumpCounter, 10f, 60f, 2f, 0f);
                self.lizard.bodyChunks[2].vel -= Custom.DirVec(self.lizard.bodyChunks[1].pos, self.lizard.bodyChunks[1].pos + self.lizard.vars().aim) * Custom.LerpMap(self.jumpCounter, 10f, 60f, 2f, 0f);
                bool headContact = self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.lizard.bodyChunks[0].pos), self.lizard.Template);
                bool midBodyContact = self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.lizard.bodyChunks[1].pos), self.lizard.Template);
                bool tailContact = self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.lizard.bodyChunks[2].pos), self.lizard.Template);
                if (self.jumpCounter > 15 && (headContact || midBodyContact || tailContact) || self.lizard.gripPoint != null)
                {
                    for (int i = 0; i < self.lizard.bodyChunks.Length; i++)
                    {
                        self.lizard.bodyChunks[i].vel *= 0.65f;
                    }
                    self.lizard.EnterAnimation(Lizard.Animation.Standard, true);
                }
            }
            else orig(self);
        }

        /// <summary>
        /// Derives a second colour from the lizard's effect colour: the hue is multiplied by 0.7728
        /// when multiplying by 1.2272 would pass 0.75, otherwise by 1.2272, and brightness drops
        /// 0.1. Example: hue 0.5 becomes 0.614, hue 0.7 becomes 0.541.
        /// </summary>
        public static Color HailstormSecondaryFreezerColor(LizardGraphics liz)
        {
            Color.RGBToHSV(liz.lizard.effectColor, out float h, out float s, out float v);
            h *= h * 1.2272f > 0.75f ? 0.7728f : 1.2272f;
            v -= 0.1f;
            return Color.HSVToRGB(h, s, v);
        }
        
        /// <summary>
        /// Controls for a FreezerLizard, called from LizardAct only when Main.theIncandescent is
        /// set. Throw alone charges an ice spit that fires after 80 ticks; pickup plus throw
        /// breathes mist from a refilling freezerIceBreath store. It reads inputWithDiagonals.Value
        /// directly, relying on LizardAct having checked that input is present.
        /// </summary>
        public static void LizardHailstormBehaviour(Lizard self, Main.ParasiteVariables vars)
        {
            if (self.Template.type == Hailstorm.HSEnums.CreatureType.FreezerLizard)
            {
                if (self.inputWithDiagonals.Value.pckp == false && self.inputWithDiagonals.Value.thrw && vars.freezerSpitCooldown <= 0 && self.Consious && self.grasps[0] == null)
                {
                    BodyChunk target = self.getCreatureInAimPosition(30);
                    Vector2? creatureCheckPos = (target != null ? target.pos : (self.mainBodyChunk.pos + self.vars().aim));
                    Vector2 spitPos = self.bodyChunks[0].pos + Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos) * 10f;
                    Vector2 spitAim = Custom.DirVec(spitPos, creatureCheckPos.Value);

                    // freezerSpitTimer counts held ticks. The body wiggle is half the timer, the
                    // head shakes harder as it nears 80, and the jaw opens only between 75 and 80.
                    // Example: at 40 ticks the wiggle is 20, the shake 0.5 and the jaw still
                    // closed.
                    vars.freezerSpitTimer++;

                    self.bodyWiggleCounter = vars.freezerSpitTimer / 2;

                    if (self.graphicsModule != null)
                    {
                        (self.graphicsModule as LizardGraphics).head.vel += Custom.RNV() * (vars.freezerSpitTimer < 80 ? Mathf.InverseLerp(0f, 80f, vars.freezerSpitTimer) : Mathf.InverseLerp(100f, 80f, vars.freezerSpitTimer));
                    }

                    self.JawOpen = vars.freezerSpitTimer < 80 ? Mathf.InverseLerp(75f, 80f, vars.freezerSpitTimer) : Mathf.InverseLerp(105f, 90f, vars.freezerSpitTimer);

                    self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 1f * self.LegsGripping;
                    self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 0.5f * self.LegsGripping;
                    self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 0.5f * self.LegsGripping;

                    // Nearly zero run speed keeps the lizard almost still while charging.
                    self.AI.runSpeed = .001f;

                    if (vars.freezerSpitTimer >= 80)
                    {
                        self.room.PlaySound(SoundID.Red_Lizard_Spit, spitPos, 1.5f, 1.25f);
                        // The spit speed is 40 to 50, faster for a target 500 to 900 away.
                        self.room.AddObject(new Hailstorm.FreezerSpit(spitPos, spitAim * Mathf.Lerp(40f, 50f, Mathf.InverseLerp(500f, 900f, Custom.Dist(self.DangerPos, creatureCheckPos.Value))), self));

                        // Recoil is 2.5 times the red spit's recoil on the same chunks.
                        self.bodyChunks[2].pos -= spitAim * 8f * 2.5f;
                        self.bodyChunks[1].pos -= spitAim * 4f * 2.5f;
                        self.bodyChunks[2].vel -= spitAim * 2f * 2.5f;
                        self.bodyChunks[1].vel -= spitAim * 1f * 2.5f;

                        // The 200-tick cooldown makes the else branch count both values down. The
                        // timer drains from 80 in 80 ticks, well before the cooldown ends, so the
                        // next charge starts from zero.
                        vars.freezerSpitCooldown = 200;
                    }
                }
                else
                {
                    if (vars.freezerSpitTimer > 0) vars.freezerSpitTimer--;

                    if (vars.freezerSpitCooldown > 0) vars.freezerSpitCooldown--;
                }


                // Ice breath runs while pickup and throw are both held, with the lizard conscious
                // and holding nothing. The jaw opens 0.075 per tick and, once at 0.5 or more (7
                // ticks from shut), each tick spends 0.0095 of the breath store and releases mist
                // while any remains. A full store lasts about 105 ticks.
                if (self.inputWithDiagonals.Value.pckp == true && self.inputWithDiagonals.Value.thrw && self.Consious && self.grasps[0] == null)
                {
                    BodyChunk target = self.getCreatureInAimPosition(30);
                    Vector2? creatureCheckPos = (target != null ? target.pos : (self.mainBodyChunk.pos + self.vars().aim));

                    Vector2 spitPos = self.bodyChunks[0].pos + Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos) * 10f;

                    self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 0.5f * self.LegsGripping;
                    self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 0.25f * self.LegsGripping;
                    self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, creatureCheckPos.Value) * 0.25f * self.LegsGripping;

                    self.JawOpen += 0.075f;
                    if (self.JawOpen >= 0.5f)
                    {
                        vars.freezerIceBreath -= 0.0095f;
                        // The first InsectCoordinator in the room's update list, or null when
                        // there is none, is passed to each mist particle.
                        InsectCoordinator insectCoordinator = null;
                        if (self.room != null)
                        {
                            for (int j = 0; j < self.room.updateList.Count; j++)
                            {
                                if (self.room.updateList[j] is InsectCoordinator)
                                {
                                    insectCoordinator = (self.room.updateList[j] as InsectCoordinator);
                                    break;
                                }
                            }
                        }

                        // The mist leaves along the neck direction with a random whole-degree
                        // wobble from -8 to 7, from the main chunk, at 18 to 23 units per tick.
                        Vector2 mistDir = Custom.DegToVec(Custom.VecToDeg((self.bodyChunks[0].pos - self.bodyChunks[1].pos).normalized) + UnityEngine.Random.Range(-8, 8));

                        
                        // Mist is denser when the store is fuller, going from 0.025 opacity when
                        // empty to 0.285 when full.
                        float mistOpacity = Mathf.Lerp(0.025f, 0.285f, vars.freezerIceBreath);

                        if (vars.freezerIceBreath > 0f) self.room.AddObject(new FreezerMist(self.mainBodyChunk.pos, mistDir * UnityEngine.Random.Range(18f, 23f), self.effectColor, HailstormSecondaryFreezerColor(self.graphicsModule as LizardGraphics), mistOpacity, self.abstractCreature, insectCoordinator, true));

                        
                    }
                }
                else
                {
                    // When not breathing, the store refills 0.0055 per tick, about 182 ticks from
                    // empty to full.
                    if (vars.freezerIceBreath < 1f)
                    {
                        vars.freezerIceBreath += 0.0055f;
                        Main.CustomLog(vars.freezerIceBreath);
                    }

                }

                // The clamp keeps the store between 0 and 1 whatever the drain and refill steps
                // did this tick.
                vars.freezerIceBreath = Mathf.Clamp01(vars.freezerIceBreath);
            }
        }
        


        /// <summary>
        /// Replaces the game's Act for a lizard that is parasite-controlled, safari-controlled and
        /// has both current and previous input; every other lizard uses orig. One tick runs the
        /// freezer controls, the AI update, spit or tongue input, grabbing terrain, footing and
        /// gravity, ActAnimation, beam pull, input-driven movement and body stiffness, stuck
        /// tracking, shortcuts, movement dispatch, lounge input and body wiggle.
        /// </summary>
        public static void LizardAct(On.Lizard.orig_Act orig, Lizard self)
        {
            if (!Main.isParasiteControlled(self.abstractCreature) || !self.safariControlled || self.inputWithDiagonals == null || self.lastInputWithDiagonals == null)
            {
                orig.Invoke(self);
            }
            else
            {
                Main.ParasiteVariables vars = self.vars();

                if (Main.theIncandescent)
                {
                    LizardHailstormBehaviour(self, vars);
                }
                

                // A jump module is created when missing so the jump hooks work for every
                // controlled lizard; lizardHasJumpModule is set only in LizardCtor, so a lizard
                // given a module here still uses the plain-jump controls.
                if (self.jumpModule == null)
                {
                    self.jumpModule = new LizardJumpModule(self);
                }
                // An exception from the AI update is swallowed and the rest of the tick carries
                // on.
                try
                {
                    self.AI.Update();
                }
                catch { }
                // With no directional input, run speed is 0; LizardMovementAnimationUpdate
                // multiplies its force by runSpeed to the power 0.2, so movement steps stop
                // pushing.
                if (!self.inputWithDiagonals.Value.AnyDirectionalInput)
                {
                    self.AI.runSpeed = 0f;
                }
                // The head looks along the aim, 6 units out, unless pickup is held, in which case
                // other code (such as bite targeting) may set the look point.
                if (self.graphicsModule != null && !self.inputWithDiagonals.Value.pckp) (self.graphicsModule as LizardGraphics).lookPos = self.mainBodyChunk.pos + vars.aim * 6f;
                // A fresh throw press with nothing held starts a spit for lizards with a red spit
                // AI, unless pickup is held, spitting from the current tile; otherwise it fires
                // the tongue if it is ready and in. Setting Main.allowSpitTongue first lets the
                // next EnterAnimation call through the filter in LizardEnterAnimation, which
                // clears the flag again.
                if (self.inputWithoutDiagonals.Value.thrw && !self.lastInputWithDiagonals.Value.thrw && self.grasps[0] == null)
                {
                    if (self.AI.redSpitAI != null && !self.inputWithDiagonals.Value.pckp)
                    {
                        self.AI.redSpitAI.spitting = true;
                        self.AI.redSpitAI.wantToSpit = true;
                        self.AI.redSpitAI.spitFromPos = self.abstractCreature.pos;
                        Main.allowSpitTongue = true;
                        self.EnterAnimation(Lizard.Animation.Spit, false);
                    }
                    else if (self.tongue != null && self.tongue.Ready && self.grasps[0] == null && !self.tongue.Out)
                    {
                        Main.allowSpitTongue = true;
                        // The change is forced only while jumping, so the tongue can interrupt a
                        // jump.
                        self.EnterAnimation(Lizard.Animation.ShootTongue, self.animation == Lizard.Animation.Jumping);
                    }
                }
                // Holding up (any direction in zero gravity) while airborne and dry, with fewer
                // than 10 footing ticks and no grip point, grabs onto nearby terrain, except
                // during the first three ticks of a jump. With gravity, floor, corridor and wall
                // tiles qualify, and climb tiles only without a wall behind; in zero gravity only
                // corridors do.
                if (self.inAllowedTerrainCounter < 10 && self.Submersion == 0f && self.swim <= 0f && (self.EffectiveRoomGravity == 0f ? self.inputWithDiagonals.Value.AnyDirectionalInput : self.inputWithDiagonals.Value.y > 0) && self.gripPoint == null && (self.animation != Lizard.Animation.Jumping || (self.animation == Lizard.Animation.Jumping && self.jumpModule != null && self.jumpModule.jumpCounter > 3)))
                {
                    Func<IntVector2, bool> canGrip = delegate (IntVector2 tilepos)
                    {
                        AItile.Accessibility acc = self.room.aimap.getAItile(tilepos).acc;
                        return self.room.aimap.TileAccessibleToCreature(tilepos, self.Template) && ((self.EffectiveRoomGravity != 0f) ? (acc == AItile.Accessibility.Floor || acc == AItile.Accessibility.Corridor || (acc == AItile.Accessibility.Climb && !self.room.GetTile(tilepos).wallbehind) || acc == AItile.Accessibility.Wall) : (acc == AItile.Accessibility.Corridor));
                    };
                    // Above 12 units per tick, the lizard's own tile and its four neighbours are
                    // tried in Custom.fourDirectionsAndZero order and the first match wins; slower
                    // lizards try only their own tile.
                    if (self.mainBodyChunk.vel.magnitude > 12f)
                    {
                        for (int i = 0; i < Custom.fourDirectionsAndZero.Length; i++)
                        {
                            IntVector2 gripTile = self.room.GetTilePosition(self.mainBodyChunk.pos) + Custom.fourDirectionsAndZero[i];
                            if (canGrip(gripTile))
                            {
                                self.gripPoint = new Vector2?(self.room.MiddleOfTile(gripTile));
                                self.EnterAnimation(Lizard.Animation.Standard, true);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (canGrip(self.room.GetTilePosition(self.mainBodyChunk.pos)))
                        {
                            self.gripPoint = new Vector2?(self.room.MiddleOfTile(self.mainBodyChunk.pos));
                            self.EnterAnimation(Lizard.Animation.Standard, true);
                        }
                    }
                }
                // A grip point whose tile is no longer usable is dropped, so grip behaviour never
                // holds onto empty space.
                if (self.gripPoint != null && !self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.gripPoint.Value), self.Template))
                {
                    self.gripPoint = null;
                }
                // The chunk scan notes whether the head (index 0) or a rear chunk is on usable
                // terrain, and whether any such tile is a corridor.
                bool headInTerrain = false;
                bool bodyInTerrain = false;
                int accessibleChunkCount = 0;
                bool inCorridor = false;
                for (int j = 0; j < self.bodyChunks.Length; j++)
                {
                    if (self.room.aimap.TileAccessibleToCreature(self.bodyChunks[j].pos, self.abstractCreature.creatureTemplate))
                    {
                        headInTerrain = (headInTerrain || self.bodyChunks[j].index == 0);
                        bodyInTerrain = (bodyInTerrain || self.bodyChunks[j].index > 0);
                        if (self.room.aimap.getAItile(self.room.GetTilePosition(self.bodyChunks[j].pos)).acc == AItile.Accessibility.Corridor)
                        {
                            inCorridor = true;
                        }
                        accessibleChunkCount++;
                    }
                }
                // The footing counter goes up 1 per tick, to at most 100, while any chunk is on
                // usable terrain. With none on terrain it drops 10, not below 0, if a dry usable
                // tile is next to one of the first three chunks, and otherwise resets to 0.
                if (headInTerrain || bodyInTerrain)
                {
                    if (self.inAllowedTerrainCounter < 100) self.inAllowedTerrainCounter++;
                }
                else
                {
                    bool nearTerrain = false;
                    for (int k = 0; k < 3 && !nearTerrain; k++)
                    {
                        for (int l = 0; l < 4 && !nearTerrain; l++)
                        {
                            if (self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.bodyChunks[k].pos) + Custom.fourDirections[l], self.abstractCreature.creatureTemplate) && !self.room.GetTile(self.room.GetTilePosition(self.bodyChunks[k].pos) + Custom.fourDirections[l]).AnyWater)
                            {
                                nearTerrain = true;
                                if (self.room.aimap.getAItile(self.room.GetTilePosition(self.bodyChunks[k].pos) + Custom.fourDirections[l]).acc == AItile.Accessibility.Corridor)
                                {
                                    inCorridor = true;
                                }
                            }
                        }
                    }
                    if (nearTerrain)
                    {
                        self.inAllowedTerrainCounter = Mathf.Max(0, self.inAllowedTerrainCounter - 10);
                    }
                    else
                    {
                        self.inAllowedTerrainCounter = 0;
                    }
                }
                // Gripping or jumping demands 10 footing ticks before gravity turns off. After a
                // launch the flag keeps that demand until the counter reaches 10 or a grip point
                // appears.
                int minFootingCount = (self.gripPoint != null || self.animation == Lizard.Animation.Jumping) ? 10 : 0;
                if (vars.jumpfootingcounterreduce)
                {
                    minFootingCount = 10;
                    if (self.inAllowedTerrainCounter >= minFootingCount || self.gripPoint != null)
                    {
                        vars.jumpfootingcounterreduce = false;
                    }
                }

                int amountOfBodyChunksOnGround = 0;

                foreach (BodyChunk chunk in self.bodyChunks)
                {
                    if (self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(chunk.pos), self.Template))
                    {
                        amountOfBodyChunksOnGround++;
                    }
                }

                // The ternary binds loosest, so the test is ((tweak off or more than one chunk
                // grounded) or in a corridor) ? NoGripCounter > 10 : LegsGripping <= 2. With
                // tweaked movement, a lizard on one chunk or less outside corridors counts as
                // rolling as soon as two or fewer legs grip.
                bool lizardRolling = (!Main.config.tweakedLizardMovement.Value || amountOfBodyChunksOnGround > 1) || inCorridor ? self.NoGripCounter > 10 : self.LegsGripping <= 2;

                // Gravity applies while the footing counter is below the larger of
                // regainFootingCounter (10 for ZoopLizard) and minFootingCount, or while rolling.
                // Example: regainFootingCounter 5 right after a jump needs 10 ticks of footing.
                self.applyGravity = (self.inAllowedTerrainCounter < (Mathf.Max(self.Template.type == DLCSharedEnums.CreatureTemplateType.ZoopLizard ? 10 : self.lizardParams.regainFootingCounter, minFootingCount)) || lizardRolling);
                if (self.applyGravity)
                {
                    // Under gravity the head is nudged along the aim and the tail against it by 1
                    // per tick, which gives some steering in the air.
                    self.bodyChunks[0].vel += Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[1].pos + self.vars().aim) * 1.0f;
                    self.bodyChunks[2].vel -= Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[1].pos + self.vars().aim) * 1.0f;
                }
                // swim fades 0.05 per tick here; LizardSwimBehavior adds 1/15 per tick when it
                // runs, so swim only builds up while swimming.
                self.swim = Mathf.Clamp(self.swim - 0.05f, 0f, 1f);
                self.AI.stuckTracker.satisfiedWithThisPosition = true;

                // ActAnimation goes through LizardActAnimation, whose result sets how fast
                // FollowConnection moves and whether the stuck timer runs.
                float actSpeed = self.ActAnimation();

                // With tweaked movement, a grounded lizard with directional input and corridor
                // access is pulled toward climbing beams. The middle chunk is skipped. The first
                // beam tile found, on the head's tile or next to it, is reused for the tail.
                if (Main.config.tweakedLizardMovement.Value && !self.applyGravity && self.inputWithDiagonals.Value.AnyDirectionalInput && self.Template.AccessibilityResistance(AItile.Accessibility.Corridor).Allowed)
                {
                    float beamAttractionMagnitude = 0.045f;

                    Room.Tile closestBeamTile = null;

                    for (int i = 0; i < self.bodyChunks.Length; i++)
                    {
                        if (i == 1)
                        {
                            continue;
                        }

                        BodyChunk chunk = self.bodyChunks[i];
                        IntVector2 chunkTilePos = self.room.GetTilePosition(chunk.pos);

                        if (self.room.GetTile(chunkTilePos).AnyBeam && closestBeamTile == null)
                        {
                            closestBeamTile = self.room.GetTile(chunkTilePos);
                        }

                        bool keyInputVertical = self.inputWithDiagonals.Value.y != 0;
                        bool keyInputHorizontal = self.inputWithDiagonals.Value.x != 0;

                        if (closestBeamTile == null)
                        {
                            foreach (IntVector2 dir in Custom.fourDirections)
                            {
                                if (self.room.GetTile(chunkTilePos + dir).AnyBeam)
                                {
                                    closestBeamTile = self.room.GetTile(chunkTilePos + dir);
                                    break;
                                }
                            }
                        }

                        if (closestBeamTile == null)
                        {
                            continue;
                        }

                        // A horizontal beam pulls the chunk's y toward the beam centre at 4.5% of
                        // the gap per tick unless vertical input is held; a vertical beam does the
                        // same on x unless horizontal input is held. Example: 20 units off gives
                        // 0.9 per tick.
                        if (closestBeamTile.horizontalBeam && !keyInputVertical)
                        {
                            chunk.vel += new Vector2(0f, self.room.MiddleOfTile(closestBeamTile.X, closestBeamTile.Y).y - chunk.pos.y) * beamAttractionMagnitude;
                        } 
                        else if (closestBeamTile.verticalBeam && !keyInputHorizontal)
                        {
                            chunk.vel += new Vector2(self.room.MiddleOfTile(closestBeamTile.X, closestBeamTile.Y).x - chunk.pos.x, 0f) * beamAttractionMagnitude;
                        }

                    }
                }

                // An eel lizard on dry land, outside narrow spaces and shortcut entrances, coils:
                // snakeTicker advances and actSpeed is scaled from 0.25 to 1 by SnakeCoil.
                if (ModManager.MSC && self.Template.type == DLCSharedEnums.CreatureTemplateType.EelLizard && self.Submersion == 0f)
                {
                    bool eelCoil = true;
                    if (self.room.aimap.getAItile(self.mainBodyChunk.pos).narrowSpace || self.room.GetTile(self.mainBodyChunk.pos).Terrain == Room.Tile.TerrainType.ShortcutEntrance)
                    {
                        eelCoil = false;
                    }
                    if (self.Submersion > 0f)
                    {
                        eelCoil = false;
                    }
                    if (eelCoil)
                    {
                        self.snakeTicker++;
                        actSpeed *= Mathf.Lerp(0.25f, 1f, self.SnakeCoil);
                    }
                }

                // Input becomes a one-step movement connection to a point 40 units along the
                // pressed direction. A fresh throw press without pickup drops everything held,
                // reporting each item to the social event recognizer and to ParasiticDroppedItem,
                // and retracts a stuck tongue. Holding a weapon while jumping is left out, because
                // LizardCarryObject throws it instead.
                if (self.safariControlled)
                {
                    if (self.inputWithoutDiagonals != null)
                    {
                        self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y)  * 40f), 2);
                    
                        if (!self.inputWithoutDiagonals.Value.pckp && (self.animation != Lizard.Animation.Jumping || self.grasps[0] == null || !(self.grasps[0].grabbed is Weapon)) && self.inputWithoutDiagonals.Value.thrw && !self.lastInputWithoutDiagonals.Value.thrw)
                        {
                            for (int i = 0; i < self.grasps.Length; i++)
                            {
                                if (self.grasps[i] != null && self.grasps[i].grabbed != null)
                                {
                                    self.room.socialEventRecognizer.CreaturePutItemOnGround(self.grasps[i].grabbed, vars.controller);
                                    vars.ParasiticDroppedItem(self, self.room, self.grasps[i].grabbed);
                                }
                            }
                            self.LoseAllGrasps();
                            if (self.tongue != null && self.tongue.StuckToSomething)
                            {
                                self.tongue.Retract();
                            }
                        }
                    }
                    else
                    {
                        // Without input the connection starts and ends on the same spot.
                        self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos), 0);
                    }
                }

                // When there is no connection, or the head is farther from the destination than
                // the middle chunk, and the move has been tried for more than 10 ticks, both body
                // joints switch to Pull; otherwise the neck joint goes back to Normal.
                if ((self.followingConnection == default(MovementConnection) || Vector2.Distance(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.followingConnection.DestTile)) > Vector2.Distance(self.bodyChunks[1].pos, self.room.MiddleOfTile(self.followingConnection.DestTile))) && self.timeSpentTryingThisMove > 10)
                {
                    self.bodyChunkConnections[0].type = PhysicalObject.BodyChunkConnection.Type.Pull;
                    self.bodyChunkConnections[1].type = PhysicalObject.BodyChunkConnection.Type.Pull;
                }
                else
                {
                    self.bodyChunkConnections[0].type = PhysicalObject.BodyChunkConnection.Type.Normal;
                    self.bodyChunkConnections[1].type = PhysicalObject.BodyChunkConnection.Type.Pull;
                }

                // In narrow spaces a controlled lizard squeezes through terrain in proportion to
                // chunk radius (0 at radius 10, 1 at 100) and ignores slopes; elsewhere the
                // squeeze eases off 10% per tick. Lizards that are not safari-controlled squeeze
                // based on how long the move has been stuck.
                if (self.safariControlled)
                {
                    if (self.room.aimap.getAItile(self.followingConnection.DestTile).narrowSpace || self.room.aimap.getAItile(self.abstractCreature.pos).narrowSpace)
                    {
                        for (int i = 0; i < self.bodyChunks.Length; i++)
                        {
                            self.bodyChunks[i].terrainSqueeze = Mathf.InverseLerp(10f, 100f, self.bodyChunks[i].rad);
                            self.bodyChunks[i].collideWithSlopes = false;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < self.bodyChunks.Length; i++)
                        {
                            self.bodyChunks[i].terrainSqueeze = Mathf.Lerp(self.bodyChunks[i].terrainSqueeze, 0f, 0.1f);
                            self.bodyChunks[i].collideWithSlopes = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < self.bodyChunks.Length; i++)
                    {
                        self.bodyChunks[i].terrainSqueeze = Custom.LerpMap(self.timeSpentTryingThisMove, 10f, 30f, 1f, 0.05f);
                        self.bodyChunks[i].collideWithSlopes = (self.timeSpentTryingThisMove < 30);
                    }
                }
                // Time on a move counts up, to at most 600, when actSpeed passes 0.1 and the move
                // is missing or already in the recent backlog, searched over Lerp(1, 20, actSpeed)
                // moves. Example: actSpeed 1 searches 20 moves, 0.2 only 4. Otherwise it resets to
                // 0.
                if (actSpeed > 0.1f && (self.followingConnection == default(MovementConnection) || self.AI.stuckTracker.moveBacklog.IsMoveInLog(self.followingConnection, (int)Mathf.Lerp(1f, 20f, actSpeed))))
                {
                    self.timeSpentTryingThisMove = Custom.IntClamp(self.timeSpentTryingThisMove + 1, 0, 600);
                }
                else
                {
                    self.timeSpentTryingThisMove = 0;
                }
                self.desperationSmoother = 0f;
                self.AI.stuckTracker.moveBacklog.ReportNewMove(self.followingConnection);

                self.upcomingConnections.Clear();
                // A controlled lizard with no gripping legs or no footing gets no connection or
                // movement animation, so input cannot walk it through the air.
                if (self.safariControlled && (self.LegsGripping == 0 || self.inAllowedTerrainCounter <= 0))
                {
                    self.followingConnection = default(MovementConnection);
                    self.movementAnimation = null;
                }
                if (self.followingConnection != default(MovementConnection))
                {
                    self.limbsAimFor = self.room.MiddleOfTile(self.followingConnection.destinationCoord);
                }
                // Standing on any shortcut tile other than a dead end, with shortcutDelay run out,
                // starts entering that shortcut.
                if (self.enteringShortCut == null && self.room != null && self.room.shortcutData(self.mainBodyChunk.pos).shortCutType != ShortcutData.Type.DeadEnd && self.shortcutDelay <= 0)
                {
                    self.enteringShortCut = new IntVector2?(self.room.GetTilePosition(self.mainBodyChunk.pos));
                }
                self.timeInAnimation++;
                // timeToRemainInAnimation of -1 means no limit; past the limit the lizard returns
                // to Standard.
                if (self.timeToRemainInAnimation > -1 && self.timeInAnimation > self.timeToRemainInAnimation)
                {
                    self.EnterAnimation(Lizard.Animation.Standard, true);
                }
                // While the jump module asks for no run behaviour and there is no grip point, the
                // tick ends here, skipping movement, lounge input and body wiggle.
                if (self.jumpModule != null && self.gripPoint == null && self.jumpModule.NoRunBehavior)
                {
                    return;
                }
                // Dispatch: a grip point wins. Otherwise the lizard swims when well submerged
                // (over 0.5) outside narrow spaces even if heading for dry land, or when heading
                // into water or idle and submerged; else it follows the connection at actSpeed.
                if (self.gripPoint != null)
                {
                    self.GripPointBehavior();
                }
                else
                {
                    if (self.followingConnection != default(MovementConnection) && !self.room.aimap.getAItile(self.abstractCreature.pos).narrowSpace && !self.room.GetTile(self.followingConnection.DestTile).AnyWater && self.Submersion > 0.5f)
                    {
                        self.SwimBehavior();
                    }
                    else if ((self.followingConnection != default(MovementConnection) && self.followingConnection.destinationCoord.TileDefined && self.room.GetTile(self.followingConnection.DestTile).AnyWater) || (self.followingConnection == default(MovementConnection) && self.Submersion > 0.5f && self.Submersion > 0.2f))
                    {
                        self.SwimBehavior();
                    }
                    else
                    {
                        if (self.followingConnection != default(MovementConnection))
                        {
                            self.FollowConnection(actSpeed);
                        }
                    }
                }
                // An idle lizard recovers its footing. With gravity off but the main chunk's tile
                // unusable, one random neighbour tile is tried and becomes a connection if usable;
                // with only the head on terrain for more than 20 ticks, the middle chunk is nudged
                // one unit toward its first usable neighbour.
                if (self.followingConnection == default(MovementConnection) && self.movementAnimation == null)
                {
                    if (!self.applyGravity && !self.room.aimap.TileAccessibleToCreature(self.mainBodyChunk.pos, self.abstractCreature.creatureTemplate))
                    {
                        IntVector2 tilePos = self.room.GetTilePosition(self.mainBodyChunk.pos) + Custom.fourDirections[UnityEngine.Random.Range(0, 4)];
                        if (self.room.aimap.TileAccessibleToCreature(tilePos, self.abstractCreature.creatureTemplate))
                        {
                            self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.ToWorldCoordinate(self.mainBodyChunk.pos), self.room.ToWorldCoordinate(tilePos), 1);
                        }
                    }
                    else if (headInTerrain && !bodyInTerrain && self.timeSpentTryingThisMove > 20)
                    {
                        for (int i = 1; i < 2; i++)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                if (self.room.aimap.TileAccessibleToCreature(self.room.GetTilePosition(self.bodyChunks[i].pos) + Custom.fourDirections[j], self.abstractCreature.creatureTemplate))
                                {
                                    self.bodyChunks[i].vel += Custom.DirVec(self.bodyChunks[i].pos, self.room.MiddleOfTile(self.room.GetTilePosition(self.bodyChunks[i].pos) + Custom.fourDirections[j]));
                                    break;
                                }
                            }
                        }
                    }
                }
                // Stiffer bodies give a softer tail joint. Example: BodyForce 1 gives elasticity
                // 1.0, BodyForce 3 gives 0.8.
                self.bodyChunkConnections[2].elasticity = 0.7f + 0.3f / self.BodyForce;
                // Shaking prey wiggles hard at first, fading over 50 ticks, with a random shake of
                // up to 12, halved when nothing is held. Held prey shakes hardest when its chunk
                // weighs half the lizard's head chunk, and not at all when the difference is half
                // the head mass or more.
                if (self.animation == Lizard.Animation.ShakePrey)
                {
                    self.bodyWiggleCounter = Custom.IntClamp(50 - self.timeInAnimation, 0, 100);
                    Vector2 shake = Custom.DegToVec(UnityEngine.Random.value * 360f) * 12f * UnityEngine.Random.value;
                    if (self.grasps[0] == null)
                    {
                        shake *= 0.5f;
                    }
                    else
                    {
                        // Example: head mass 1 and prey chunk 0.75 give a difference of 0.25,
                        // InverseLerp(0.5, 0, 0.25) = 0.5, then 0.5 to the 1.5 = 0.35. At exactly
                        // 0 there is a 2.5% chance per tick to stop shaking.
                        float massFactor = Mathf.Abs(self.grasps[0].grabbed.bodyChunks[self.grasps[0].chunkGrabbed].mass - self.mainBodyChunk.mass * 0.5f);
                        massFactor = Mathf.InverseLerp(self.mainBodyChunk.mass * 0.5f, 0f, massFactor);
                        massFactor = Mathf.Pow(massFactor, 1.5f);
                        shake *= massFactor;
                        self.bodyWiggleCounter = Custom.IntClamp((int)(self.bodyWiggleCounter * Mathf.Lerp(massFactor, 1f, 0.5f)), 0, 100);
                        if (massFactor == 0f && UnityEngine.Random.value < 0.025f)
                        {
                            self.bodyWiggleCounter = 0;
                            self.EnterAnimation(Lizard.Animation.Standard, true);
                        }
                    }
                    self.bodyChunks[0].vel -= shake * 0.5f;
                    self.bodyChunks[1].vel += shake;
                    self.bodyChunks[2].vel -= shake * 0.5f;
                }
                // A fresh jump press while holding pickup starts a lounge; LizardEnterAnimation
                // lets PrepareToLounge through because pickup is held.
                if (self.inputWithDiagonals.Value.jmp && !self.lastInputWithDiagonals.Value.jmp && self.inputWithDiagonals.Value.pckp && self.shortcutDelay < 2)
                    self.EnterAnimation(Lizard.Animation.PrepareToLounge, false);
                // The wiggle phase advances 0.05 to 0.15 per tick (by BodyWiggleFac), scaled 0.5
                // to 0.8 by wiggleSpeed, and pushes perpendicular to the averaged body axis, the
                // middle chunk twice as hard and opposite. Example: factor 1 and wiggleSpeed 0.5
                // give force 3 / 2.25 = 1.33.
                if (self.BodyWiggleFac > 0f && self.swim < 0.5f)
                {
                    self.bodyWiggle += Mathf.Lerp(0.05f, 0.15f, self.BodyWiggleFac) * Mathf.Lerp(0.5f, 0.8f, self.lizardParams.wiggleSpeed);
                    float wiggle = Mathf.Sin(self.bodyWiggle * 2f * Mathf.PI);
                    Vector2 wiggleDir = Vector3.Slerp(Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos), Custom.DirVec(self.bodyChunks[2].pos, self.bodyChunks[1].pos), 0.5f);
                    wiggleDir = Custom.PerpendicularVector(wiggleDir);
                    float wiggleForce = (self.BodyWiggleFac + 2f) / (Mathf.Pow(1f - self.lizardParams.wiggleSpeed, 2f) + 2f);
                    self.bodyChunks[0].vel += wiggleDir * wiggle * wiggleForce;
                    self.bodyChunks[1].vel -= wiggleDir * wiggle * wiggleForce * 2f;
                    self.bodyChunks[2].vel += wiggleDir * wiggle * wiggleForce;
                }
                if (self.followingConnection != default(MovementConnection))
                {
                    self.lastFollowingConnection = self.followingConnection;
                }
                // straightenOutNeeded eases toward 0 each tick.
                self.straightenOutNeeded = Custom.LerpAndTick(self.straightenOutNeeded, 0f, 0.1f, 0.05f);
            }
        }

        public static void LizardMovementAnimationUpdate(On.Lizard.MovementAnimation.orig_Update orig, Lizard.MovementAnimation self, float speedFac)
        {
            // For a controlled lizard, each step of a movement animation pulls every listed body
            // part toward its destination. finished holds only if all parts are within
            // finishedDist. The head pulls 7.5 times maxMusclePower harder, force scales with
            // runSpeed to the power 0.2 and is capped at the remaining distance, then grows by up
            // to 2 times maxMusclePower at random, with a random jitter added.
            if (Main.isParasiteControlled(self.parent))
            {
                self.finished = true;
                bool movedTooFar = false;
                foreach (BodyPartDestination bodyPartDestination in self.destinations)
                {
                    float headPower = 7.5f * self.parent.lizardParams.maxMusclePower;
                    if (self.finished && !Custom.DistLess(self.parent.bodyChunks[bodyPartDestination.bodyPart].pos, bodyPartDestination.destination, bodyPartDestination.finishedDist))
                    {
                        self.finished = false;
                    }
                    self.parent.bodyChunks[bodyPartDestination.bodyPart].vel *= self.friction;
                    // Example: runSpeed 0.5 gives a factor of 0.87, and runSpeed 0 gives 0,
                    // leaving only jitter, which is why LizardAct's zero run speed without input
                    // stops walking.
                    float force = self.speed * ((bodyPartDestination.bodyPart == 0) ? headPower : 1f) * Mathf.Pow(self.parent.AI.runSpeed, 0.2f);
                    if (Custom.DistLess(self.parent.bodyChunks[bodyPartDestination.bodyPart].pos, bodyPartDestination.destination, force))
                    {
                        force = Vector2.Distance(self.parent.bodyChunks[bodyPartDestination.bodyPart].pos, bodyPartDestination.destination);
                    }
                    force *= self.parent.lizardParams.maxMusclePower * 2f * UnityEngine.Random.value + 1f;
                    self.parent.bodyChunks[bodyPartDestination.bodyPart].vel += Custom.DirVec(self.parent.bodyChunks[bodyPartDestination.bodyPart].pos, bodyPartDestination.destination) * force * speedFac;
                    self.parent.bodyChunks[bodyPartDestination.bodyPart].vel += Custom.DegToVec(UnityEngine.Random.value * 360f) * self.parent.lizardParams.maxMusclePower * 2f * UnityEngine.Random.value * self.speed;
                    // A part beyond maxDistance aborts the animation at once as a failure, leaving
                    // the remaining parts unmoved this tick.
                    if (!Custom.DistLess(self.parent.bodyChunks[bodyPartDestination.bodyPart].pos, bodyPartDestination.destination, bodyPartDestination.maxDistance))
                    {
                        self.finished = true;
                        movedTooFar = true;
                        break;
                    }
                }
                // A finished step chains to the next step of the same connection while steps
                // remain; the last step, or an abort, ends the animation, which reports success
                // only when nothing strayed too far.
                if (self.finished)
                {
                    if (self.step < self.totalSteps && !movedTooFar)
                    {
                        self.parent.movementAnimation = new Lizard.MovementAnimation(self.parent, self.connection, self.step + 1, self.friction, self.speed);
                    }
                    else self.parent.MovementAnimationEnded(self.connection, !movedTooFar);
                }
            }
            else orig(self, speedFac);
        }
        /// <summary>
        /// Swimming for a controlled, safari-controlled lizard with input. It raises swim by 1/15
        /// per tick and sets buoyancy to 0.92. Movement follows the directional input; path
        /// following is overridden by the input. Other lizards use orig.
        /// </summary>
        public static void LizardSwimBehavior(On.Lizard.orig_SwimBehavior orig, Lizard self)
        {
            if (!Main.isParasiteControlled(self) || !self.safariControlled || self.inputWithDiagonals == null)
            {
                orig(self);
            }
            else
            {
                self.buoyancy = 0.92f;
                self.swim = Mathf.Clamp(self.swim + 0.06666667f, 0f, 1f);
                WorldCoordinate pos = self.room.GetWorldCoordinate(self.mainBodyChunk.pos);
                if (ModManager.MMF)
                {
                    self.applyGravity = true;
                }
                self.salamanderLurk = false;
                Vector2 goalVector = new Vector2(0f, 0f);
                // A pathfinder destination in this room that is not a node, lies in water and is
                // in sight is swum toward directly, but under safari control the input direction,
                // or none, replaces it.
                if (!self.AI.pathFinder.GetDestination.NodeDefined && self.AI.pathFinder.GetDestination.room == self.room.abstractRoom.index && self.room.GetTile(self.AI.pathFinder.GetDestination).AnyWater && self.room.VisualContact(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)))
                {
                    goalVector = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination));
                    if (self.safariControlled)
                    {
                        if (self.inputWithoutDiagonals is null || !self.inputWithoutDiagonals.Value.AnyDirectionalInput)
                        {
                            goalVector = new Vector2(0f, 0f);
                        }
                        else
                        {
                            goalVector = new Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y).normalized;
                        }

                    }
                    
                }
                else
                {
                    // Otherwise a path step is fetched when there is none, then under safari
                    // control it is replaced by a 40-unit connection along the input, or cleared
                    // without input.
                    if (self.followingConnection == default(MovementConnection))
                    {
                        self.followingConnection = (self.AI.pathFinder as LizardPather).FollowPath(self.room.GetWorldCoordinate(self.mainBodyChunk.pos), null, true);
                    }


                    if (self.safariControlled)
                    {
                        self.followingConnection = default(MovementConnection);
                        if (self.inputWithoutDiagonals is not null && self.inputWithoutDiagonals.Value.AnyDirectionalInput)
                        {
                            self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y) * 40f), 2);
                        }
                    }

                    if (self.followingConnection != default(MovementConnection))
                    {
                        goalVector = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.followingConnection.destinationCoord));
                    }
                }
                // Eel lizards swim 2.6 times faster when player-controlled and 1.4 times
                // otherwise, while MSC is active.
                float speedFac = 1f;
                if (ModManager.MSC && self.abstractCreature.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.EelLizard)
                {
                    if (self.abstractCreature.controlled)
                    {
                        speedFac = 2.6f;
                    }
                    else
                    {
                        speedFac = 1.4f;
                    }
                }
                goalVector *= speedFac;
                // The head is pushed 1.3 and the middle chunk pulled back 0.3 along the goal,
                // scaled 0.5 to 1 by run speed and cut to 70% at the water surface.
                self.mainBodyChunk.vel += goalVector * 1.3f * Mathf.Lerp(0.5f, 1f, self.AI.runSpeed) * (self.room.GetTile(self.mainBodyChunk.pos).WaterSurface ? 0.7f : 1f);
                self.bodyChunks[1].vel -= goalVector * 0.3f * Mathf.Lerp(0.5f, 1f, self.AI.runSpeed) * (self.room.GetTile(self.mainBodyChunk.pos).WaterSurface ? 0.7f : 1f);
                // The connection is dropped once the lizard leaves both its start and destination
                // columns, or reaches the destination tile, so a new one is made next tick.
                if (self.followingConnection != default(MovementConnection))
                {
                    if (pos.x != self.followingConnection.StartTile.x && pos.x != self.followingConnection.DestTile.x)
                    {
                        self.followingConnection = default(MovementConnection);
                    }
                    else if (pos.Tile == self.followingConnection.DestTile)
                    {
                        self.followingConnection = default(MovementConnection);
                    }
                }
            }
        }
        /// <summary>
        /// Slows the frame speed of every spit and green lizard to 65%, controlled or not.
        /// </summary>
        public static float LizardFrameSpeed(On.Lizard.orig_GetFrameSpeed orig, Lizard self, float runSpeed)
        {
            if (self.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard || self.Template.type == CreatureTemplate.Type.GreenLizard)
            {
                return orig(self, runSpeed) * 0.65f;
            }
            else return orig(self, runSpeed);
        }
        /// <summary>
        /// Bite damage used by LizardBite for bites by a controlled lizard (controlled true) and
        /// for AI bites on controlled creatures (false). Nothing happens for a null chunk or a
        /// chunk not on a creature. Damage is biteDamage times a random 0.575 to 1 (0.65 to 1 when
        /// not controlled) times dmgFac, with stun bonus 30.
        /// </summary>
        public static void LizardCustomDamageAttack(Lizard self, BodyChunk chunk, float dmgFac, bool controlled)
        {
            if (chunk == null || !(chunk.owner is Creature))
            {

            }
            else
            {

                // Vultures take 65% damage unless the biter is a red, green, train or spit lizard.
                if (chunk.owner is Vulture && self.Template.type != CreatureTemplate.Type.RedLizard && self.Template.type != CreatureTemplate.Type.GreenLizard && self.Template.type != MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard && self.Template.type != DLCSharedEnums.CreatureTemplateType.SpitLizard)
                {
                    dmgFac *= 0.65f;
                }
                // The target's stun and a vulture's snapFrames are saved before the hit so a
                // controlled bite can restore them afterwards.
                int savedStun = (chunk.owner as Creature).stun;
                int savedSnapFrames = (chunk.owner is Vulture) ? (chunk.owner as Vulture).snapFrames : 0;
                if (controlled)
                {
                    self.room.PlaySound((chunk.owner is Player) ? SoundID.Lizard_Jaws_Grab_Player : SoundID.Lizard_Jaws_Grab_NPC, self.mainBodyChunk);
                    // A yellow pack leader biting one of its own yellow pack members removes it
                    // from the pack and turns the rest of the pack against it.
                    if (self.Template.type == CreatureTemplate.Type.YellowLizard && self.AI.yellowAI.pack.PackLeader == self.abstractCreature && chunk.owner is Lizard && (chunk.owner as Lizard).Template.type == CreatureTemplate.Type.YellowLizard && self.AI.yellowAI.Pack(chunk.owner as Lizard) == self.AI.yellowAI.pack)
                    {
                        Main.CustomLog("Pack Leader " + self + " attempting to remove lizard from pack");
                        (chunk.owner as Lizard).AI.yellowAI.pack.RemoveLizard((chunk.owner as Lizard).abstractCreature);
                        foreach (YellowAI.YellowPack.PackMember packmember in self.AI.yellowAI.pack.members)
                        {
                            packmember.lizard.vars().setWantsToAttack((chunk.owner as Lizard).abstractCreature, true);
                        }
                    }
                }
                (chunk.owner as Creature).Violence(self.mainBodyChunk, new Vector2?(self.facingDirection() * (!((chunk.owner as Creature).getNeck() != chunk || (chunk.owner as Creature).hitReflected(self.facingDirection())) ? 26f : 11f)), chunk, null, Creature.DamageType.Bite, self.lizardParams.biteDamage * UnityEngine.Random.Range(controlled ? 0.575f : 0.65f, 1f) * dmgFac, 30f);
                // The momentum passed to Violence is 26 along the lizard's facing when the neck is
                // bitten and the hit is not reflected, otherwise 11. For controlled bites,
                // lizards, centipedes and vultures (unless the biter is red) keep their old stun
                // and snap frames, so they take damage without being stunned. Scavengers keep 60%
                // of the added stun: 30 added becomes 18.
                if (controlled)
                {
                    if (chunk.owner is Lizard || chunk.owner is Centipede || chunk.owner is Vulture && self.Template.type != CreatureTemplate.Type.RedLizard)
                    {
                        (chunk.owner as Creature).stun = savedStun;
                        if (savedSnapFrames != 0)
                        {
                            (chunk.owner as Vulture).snapFrames = savedSnapFrames;
                        }
                    }
                    else if (chunk.owner is Scavenger)
                    {
                        int addStun = (chunk.owner as Creature).stun - savedStun;
                        (chunk.owner as Creature).stun -= (int)(addStun / 2.5f);
                    }
                }
                Main.CustomLog("custom lizard damage attack! " + controlled);
                // After the bite the jaw snaps shut, the head lunges 8 toward the target with the
                // rear chunks pulled back 6, biteDelay restarts and the biter is stunned at least
                // 16 times dmgFac ticks.
                self.JawOpen = 0f;
                self.lastJawOpen = 0f;


                self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, chunk.pos) * 8f;
                self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, chunk.pos) * 6f;
                self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, chunk.pos) * 6f;
                self.biteDelay = self.lizardParams.biteDelay;
                self.stun = Mathf.Max(self.stun, (int)(16f * dmgFac));
                // Drips are spawned only when the room is on screen: 3 + 6 times dmgFac, so 9 for
                // a normal bite.
                if (self.room.BeingViewed)
                {
                    for (int i = 0; i < (int)(3f + 6f * dmgFac); i++)
                    {
                        self.room.AddObject(new WaterDrip(Vector2.Lerp(self.mainBodyChunk.pos, chunk.pos, UnityEngine.Random.value), Custom.RNV() * UnityEngine.Random.value * (6f + self.lizardParams.biteDamage * 2.5f * dmgFac), false));
                    }
                }
            }
        }

        public static void LizardStun(On.Lizard.orig_Stun orig, Lizard self, int st)
        {
            
            // Stuns on a controlled lizard. Below half health they last longer by a factor of 1 +
            // 1.5 times InverseLerp(0.75, 0, health): about 1.5 just under 0.5 and 2.5 at 0.
            // Example: health 0.4 turns 20 into 34. A stun never shortens the current one.
            if (Main.isParasiteControlled(self))
            {
                if (self.LizardState.health < 0.5f)
                {
                    st = (int)(st * (1f + Mathf.InverseLerp(0.75f, 0f, self.LizardState.health) * 1.5f));
                }
                // The graphics stun runs only for stuns over 5 that begin while the lizard is not
                // already stunned.
                if (st > 5 && !self.Stunned && self.graphicsModule != null)
                {
                    (self.graphicsModule as LizardGraphics).Stun(st);
                }
                self.stun = Mathf.Max(self.stun, st);
                // While stunned, the grip point and movement animation are cleared. Grasps drop on
                // stuns of 40 or more, or when a player has held the kill tag for more than 150
                // ticks.
                if (self.Stunned)
                {
                    self.gripPoint = null;
                    self.movementAnimation = null;
                    if (self.stun >= 40 || (self.killTagCounter > 150 && self.killTag != null && self.killTag.realizedCreature is Player))
                    {
                        self.LoseAllGrasps();
                    }
                }
            }
            else orig(self, st);
        }

        /// <summary>
        /// For a controlled lizard with input, aims and runs its bite: nothing while it has
        /// swallowed objects; with the jaw ready it bites the tongue-held chunk or the creature
        /// nearest the aim; otherwise it homes on the nearest creature or item and opens the jaw.
        /// Uncontrolled lizards that marked a creature bite it directly when close; all others use
        /// orig.
        /// </summary>
        public static void LizardAttemptBite(On.Lizard.orig_AttemptBite orig, Lizard self, Creature creature)
        {
            bool isControlled = Main.isParasiteControlled(self);
            bool ai_wantsToAttack = !isControlled && creature != null && self.vars().wantsToAttack(creature);
            if (isControlled && self.inputWithDiagonals != null)
            {
                if (self.vars().swallowedObjects.Count != 0)
                {
                    return;
                }

                // Aim only steers target choice while the controller is pressing a direction;
                // otherwise inputAim stays null.
                Vector2? inputAim = self.vars().controller.input[0].AnyDirectionalInput ? self.vars().aim : (Vector2?)null;

                BodyChunk biteTarget;
                bool approachingItem = false;

                // A ready jaw bites whatever the tongue holds first; otherwise, unless
                // noBiteAttraction is set or no direction is held, the nearest creature chunk
                // within attemptBiteRadius toward the aim. With no target, Bite(null) lets
                // LizardBite search on its own.
                if (self.JawReadyForBite)
                {
                    if (self.tongue != null && self.tongue.StuckToSomething && self.tongue.attached != null)
                        biteTarget = self.tongue.attached;
                    else
                        biteTarget = !Main.config.noBiteAttraction.Value && self.inputWithDiagonals.Value.AnyDirectionalInput ? Main.getNearestCreatureBodyChunkTo(self.room, self.mainBodyChunk, self.lizardParams.attemptBiteRadius, false, false, default(Vector2), false, inputAim, false) : null;

                    if (biteTarget == null)
                    {
                        self.Bite(null);
                    }
                    else
                    {
                        if (self.graphicsModule != null && !self.inputWithDiagonals.Value.pckp) (self.graphicsModule as LizardGraphics).lookPos = biteTarget.pos;
                        if (self.ChunkInBiteRadius(biteTarget))
                        {
                            self.Bite(biteTarget);
                        }
                    }
                    // With legs gripping, the lizard lunges at its target, the head at three times
                    // biteHomingSpeed and the rear chunks pulled back at once.
                    if (self.LegsGripping > 0)
                    {
                        if (biteTarget != null)
                        {
                            self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, biteTarget.pos) * 3f * self.lizardParams.biteHomingSpeed;
                            self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, biteTarget.pos) * self.lizardParams.biteHomingSpeed;
                            self.bodyChunks[2].vel -= Custom.DirVec(self.mainBodyChunk.pos, biteTarget.pos) * self.lizardParams.biteHomingSpeed;
                        }
                    }
                }
                else
                {
                    // With the jaw opening, the nearest creature and the nearest player item are
                    // compared. The item wins when it lies closer to the aim angle, or when no
                    // creature was found. The head moves toward a point 22 times headSize short of
                    // the target, along the head direction.
                    if (self.JawOpen > 0f)
                    {
                        BodyChunk biteDetect = Main.getNearestCreatureBodyChunkTo(self.room, self.mainBodyChunk, self.lizardParams.attemptBiteRadius, false, false, default(Vector2), false, inputAim, false);

                        PhysicalObject item = Main.getNearestPlayerItemToChunk(self.room, self.mainBodyChunk, self.lizardParams.attemptBiteRadius, default(Vector2), false, inputAim);
                        if (item != null && ((inputAim != null && biteDetect != null) ? Main.CloserToVectorAngle(inputAim.Value, item.firstChunk.pos, biteDetect.pos) : biteDetect == null))
                        {
                            biteDetect = item.firstChunk;
                            approachingItem = true;
                        }
                        if (biteDetect != null)
                        {
                            Vector2 goalLookPos = biteDetect.pos - ((self.graphicsModule != null) ? Custom.DirVec(self.mainBodyChunk.pos, (self.graphicsModule as LizardGraphics).head.pos) : self.mainBodyChunk.Rotation) * 22f * self.lizardParams.headSize;
                            self.mainBodyChunk.vel += ((self.mainBodyChunk.pos - goalLookPos).magnitude > 1f ? Custom.DirVec(self.mainBodyChunk.pos, goalLookPos) : (self.mainBodyChunk.pos - goalLookPos)) * 2.3f;
                            self.bodyChunks[1].vel -= Custom.DirVec(self.mainBodyChunk.pos, goalLookPos) * 1.1f;
                            // Once the target is in bite range, the jaw opens at the faster
                            // creature rate.
                            if (self.ChunkInBiteRadius(biteDetect)) approachingItem = false;
                            if (self.graphicsModule != null && !self.inputWithDiagonals.Value.pckp) (self.graphicsModule as LizardGraphics).lookPos = ((biteDetect != null) ? biteDetect.pos : self.mainBodyChunk.pos);
                        }
                    }
                    // Under safari control the jaw opens 0.15 per tick, or 0.085 while closing in
                    // on an item, so about 7 or 12 ticks from shut to fully open.
                    if (self.safariControlled)
                    {
                        self.biteDelay = 0;

                        self.JawOpen += approachingItem ? 0.085f : 0.15f;
                        self.JawOpen = Mathf.Min(self.JawOpen, 1f);
                    }
                }
            }
            else if (!self.safariControlled && creature != null && ai_wantsToAttack && self.LizardState.health > 0.5f)
            {
                // An AI lizard above half health that marked this creature bites its nearest chunk
                // outright when the jaw is over half open and the chunk is within 1.125 times the
                // head's radius plus its own; otherwise orig decides.
                BodyChunk biteDetect = Main.getNearestBodyChunk(creature, self.mainBodyChunk.pos, false, default(Vector2));
                if (biteDetect != null && self.JawOpen > 0.5f && Custom.DistLess(self.mainBodyChunk.pos, biteDetect.pos, self.mainBodyChunk.rad * 1.125f + biteDetect.rad))
                {
                    self.Bite(biteDetect);
                    return;
                }
                orig.Invoke(self, creature);
            }
            else orig.Invoke(self, creature);
        }


        public static void LizardJumpModuleUpdate(On.LizardJumpModule.orig_Update orig, LizardJumpModule self)
        {
            // Jump-module update for a controlled lizard; others use orig. It keeps up or fades
            // the charge sound, runs gas leaks from a stuck spear, and manages jump finders. It
            // turns jump input into jumps, then runs the jumping or running update.
            if (Main.isParasiteControlled(self.lizard.abstractCreature))
            {
                if (self.room == null || self.lizard.dead)
                {
                    return;
                }
                // The charge sound fades in by 1/9 per tick while preparing or jumping, and out
                // otherwise with pitch not below 0.5; at zero volume it is released.
                if (self.chargeSound != null)
                {
                    self.chargeSound.alive = true;
                    if (self.lizard.Consious && (self.lizard.animation == Lizard.Animation.PrepareToJump || self.lizard.animation == Lizard.Animation.Jumping))
                    {
                        self.chargeSound.volume = Mathf.Min(1f, self.chargeSound.volume + 0.11111111f);
                        self.chargeSound.pitch = Mathf.Min(1f, self.chargeSound.pitch + 0.11111111f);
                    }
                    else
                    {
                        self.chargeSound.volume = Mathf.Max(0f, self.chargeSound.volume - 0.11111111f);
                        self.chargeSound.pitch = Mathf.Max(0.5f, self.chargeSound.pitch - 0.11111111f);
                        if (self.chargeSound.volume <= 0f)
                        {
                            self.chargeSound.alive = false;
                            self.chargeSound = null;
                        }
                    }
                }
                // An unconscious lizard cannot stay in a jump or crouch and returns to Standard.
                if (!self.lizard.Consious && (self.lizard.animation == Lizard.Animation.PrepareToJump || self.lizard.animation == Lizard.Animation.Jumping))
                {
                    self.lizard.EnterAnimation(Lizard.Animation.Standard, true);
                }
                // A spear stuck in the lizard leaks gas. The leak ends when the spear is no longer
                // stuck in this lizard or power is spent, or on a 0.5% chance each tick. Above 0.2
                // power the spear is then blown out backward at 21 to 31. gasLeakTime is re-rolled
                // between 100 and 600 for the next leak.
                if (self.gasLeakSpear != null)
                {
                    if (self.gasLeakSound == null)
                    {
                        self.gasLeakSound = self.room.PlaySound(SoundID.Cyan_Lizard_Gas_Leak_LOOP, self.gasLeakSpear.firstChunk, true, 1f, 1f);
                        self.gasLeakSound.requireActiveUpkeep = true;
                    }
                    else
                    {
                        self.gasLeakSound.alive = true;
                        self.gasLeakSound.volume = 1f;
                        self.gasLeakSound.pitch = 0.5f + 0.75f * Mathf.Clamp01(self.gasLeakPower);
                    }
                    if ((self.gasLeakSpear.stuckInObject == null || self.gasLeakSpear.stuckInChunk.owner != self.lizard || self.gasLeakSpear.mode != Weapon.Mode.StuckInCreature || self.gasLeakPower <= 0f) || UnityEngine.Random.value < 0.005f)
                    {
                        if (self.gasLeakPower > 0.2f)
                        {
                            self.gasLeakSpear.ChangeMode(Weapon.Mode.Free);
                            self.gasLeakSpear.firstChunk.vel += -self.gasLeakSpear.rotation * Mathf.Lerp(21f, 31f, UnityEngine.Random.value);
                            if (self.lizard.graphicsModule != null && self.smoke != null)
                            {
                                self.smoke.EmitSmoke(self.gasLeakSpear.firstChunk.pos, self.gasLeakSpear.rotation * -20f * UnityEngine.Random.value + Custom.RNV() * UnityEngine.Random.value * 14f, self.lizard.graphicsModule as LizardGraphics, true, 60f);
                            }
                        }
                        self.gasLeakSpear = null;
                        self.gasLeakTime = Mathf.Lerp(100f, 600f, UnityEngine.Random.value);
                    }
                    else
                    {
                        // Power drains by 1 / gasLeakTime per tick, so a time of 300 empties a
                        // full leak in 300 ticks. leakStrength is the square root of power times
                        // the square root of a random value, and each tick it may knock out
                        // footing.
                        self.gasLeakPower -= 1f / self.gasLeakTime;
                        float leakStrength = Mathf.Pow(Mathf.Clamp01(self.gasLeakPower), 0.5f) * Mathf.Pow(UnityEngine.Random.value, 0.5f);
                        if (UnityEngine.Random.value < leakStrength)
                        {
                            self.lizard.inAllowedTerrainCounter = 0;
                        }
                        // Bursts only come once power has dropped under 1, and at full strength
                        // once it is 0.9 or less, at most 1/15 chance per tick. A burst flashes,
                        // shoves each chunk away from the leak point unless solid terrain lies 25
                        // units that way, and stuns the lizard for 25 ticks.
                        if (UnityEngine.Random.value < leakStrength * Mathf.InverseLerp(1f, 0.9f, self.gasLeakPower) / 15f)
                        {
                            Vector2 leakPos = self.lizard.bodyChunks[UnityEngine.Random.Range(0, 2)].pos + Custom.DegToVec(Mathf.Pow(UnityEngine.Random.value, 0.25f) * 180f * (UnityEngine.Random.value < 0.5f ? -1f : 1f)) * 16f * UnityEngine.Random.value;
                            self.room.PlaySound(SoundID.Cyan_Lizard_Small_Jump, self.lizard.mainBodyChunk);
                            self.room.AddObject(new LizardJumpModule.JumpLight(leakPos, self.lizard.graphicsModule as LizardGraphics, 0.2f));
                            self.room.AddObject(new ShockWave(leakPos, 50f, 0.07f, 7, false));
                            if (self.lizard.graphicsModule != null && self.smoke != null)
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    self.smoke.EmitSmoke(self.gasLeakSpear.firstChunk.pos, self.gasLeakSpear.rotation * Mathf.Lerp(-7f, -20f, leakStrength) + Custom.RNV() * UnityEngine.Random.value * 14f, self.lizard.graphicsModule as LizardGraphics, true, 60f);
                                }
                            }
                            for (int k = 0; k < self.lizard.bodyChunks.Length; k++)
                            {
                                if (!self.room.GetTile(self.lizard.bodyChunks[k].pos + Custom.DirVec(leakPos, self.lizard.bodyChunks[k].pos) * 25f).Solid)
                                {
                                    self.lizard.bodyChunks[k].vel += Custom.DirVec(leakPos, self.lizard.bodyChunks[k].pos) * Mathf.Lerp(19f, 25f, leakStrength);
                                }
                            }
                            self.lizard.Stun(25);
                        }
                        self.gasLeakSpear.stuckInChunk.vel += 9f * self.gasLeakSpear.rotation * leakStrength;
                        if (self.lizard.graphicsModule != null)
                        {
                            if (self.smoke == null)
                            {
                                self.smoke = new Smoke.CyanLizardSmoke(self.lizard.room);
                                self.lizard.room.AddObject(self.smoke);
                            }
                            self.smoke.EmitSmoke(self.gasLeakSpear.firstChunk.pos, self.gasLeakSpear.rotation * Mathf.Lerp(-20f, -60f, leakStrength) + Custom.RNV() * UnityEngine.Random.value * 4f, self.lizard.graphicsModule as LizardGraphics, (UnityEngine.Random.value < leakStrength / 20f), 50f);
                        }
                    }
                }
                else if (self.gasLeakSound != null)
                {
                    self.gasLeakSound.alive = false;
                    self.gasLeakSound = null;
                }
                // The finder list is walked backward so RemoveAt does not skip entries. Under
                // safari control the AI's own finders are destroyed instead of updated.
                for (int i = self.jumpFinders.Count - 1; i >= 0; i--)
                {
                    if (self.jumpFinders[i].slatedForDeletion)
                    {
                        self.jumpFinders.RemoveAt(i);
                    }
                    else if (self.lizard.safariControlled)
                    {
                        self.jumpFinders[i].Destroy();
                    }
                    else
                    {
                        self.jumpFinders[i].Update();
                    }
                }
                if (self.lizard.safariControlled)
                {
                    // The controlled finder belongs to the tile it was made on and is rebuilt when
                    // the lizard moves tile; fade 0 keeps its debug view hidden.
                    if (self.controlledJumpFinder != null && self.controlledJumpFinder.startPos != self.lizard.abstractCreature.pos.Tile)
                    {
                        self.controlledJumpFinder.Destroy();
                        self.controlledJumpFinder = null;
                    }
                    if (self.controlledJumpFinder == null)
                    {
                        self.controlledJumpFinder = new LizardJumpModule.JumpFinder(self.room, self, self.lizard.abstractCreature.pos.Tile, false);
                    }
                    self.controlledJumpFinder.Update();
                    self.controlledJumpFinder.fade = 0;
                    // Lizards without a built-in jump module get a charge-and-release jump.
                    // Holding jump without pickup or direction, with the body turned sideways,
                    // counts hold time, and at 20 ticks gives a hop cue (sound and a 2.65 upward
                    // kick). Releasing jump outside a lounge makes a long jump after 20 held
                    // ticks, except for spit lizards, sets jumpdir and starts the crouch.
                    if (!self.lizard.vars().lizardHasJumpModule)
                    {
                        if (self.lizard.inputWithDiagonals != null && self.lizard.lastInputWithDiagonals != null && self.lizard.Consious)
                        {
                            if (self.lizard.inputWithDiagonals.Value.jmp && !self.lizard.inputWithDiagonals.Value.pckp)
                            {
                                if (!self.lizard.inputWithDiagonals.Value.AnyDirectionalInput && self.lizard.mainBodyChunk.Rotation.x != 0)
                                {
                                    self.lizard.vars().jumpholdtime++;
                                    if (self.lizard.vars().jumpholdtime == 20 && self.lizard.Consious)
                                    {
                                        self.room.PlaySound(SoundID.Slugcat_Normal_Jump, self.lizard.mainBodyChunk, false, 2f, 1f);
                                        self.lizard.bodyChunks[1].vel += new Vector2(0f, 2.65f);
                                    }
                                }
                                else
                                {
                                    self.lizard.vars().jumpholdtime = 0;
                                }
                            }
                            else
                            {
                                if (!self.lizard.inputWithDiagonals.Value.jmp && self.lizard.lastInputWithDiagonals.Value.jmp && !self.lizard.inputWithDiagonals.Value.pckp && self.lizard.animation != Lizard.Animation.PrepareToLounge && self.lizard.animation != Lizard.Animation.Lounge)
                                {
                                    self.lizard.vars().longjump = (self.lizard.Template.type != DLCSharedEnums.CreatureTemplateType.SpitLizard) && self.lizard.vars().jumpholdtime >= 20 && self.lizard.mainBodyChunk.Rotation.x != 0;
                                    self.lizard.vars().jumpdir = JumpForce(self.lizard);
                                    self.InitiateJump(self.controlledJumpFinder, false);
                                }
                                self.lizard.vars().jumpholdtime = 0;
                            }
                        }
                    }
                    else
                    {
                        // Built-in jump module lizards jump on a fresh press while any charges
                        // remain. Airborne (gravity on), they launch at once at 0.375 power; on
                        // footing they start the 45-tick crouch. Releasing jump during the crouch
                        // launches early, at the power ActAnimation last computed.
                        if (self.lizard.inputWithDiagonals != null && self.lizard.lastInputWithDiagonals != null && self.lizard.Consious)
                        {
                            if (self.lizard.inputWithDiagonals.Value.jmp && !self.lizard.lastInputWithDiagonals.Value.jmp && self.lizard.vars().cyanlizardJumpLimit != 0)
                            {

                                if (self.lizard.applyGravity)
                                {
                                    self.lizard.EnterAnimation(Lizard.Animation.PrepareToJump, true);
                                    self.lizard.vars().cyanlizardjumppower = 0.375f;
                                    self.lizard.EnterAnimation(Lizard.Animation.Jumping, true);
                                }
                                else self.InitiateJump(self.controlledJumpFinder, false);
                            }
                            else
                            {
                                if (!self.lizard.inputWithDiagonals.Value.jmp && self.lizard.lastInputWithDiagonals.Value.jmp && self.lizard.animation == Lizard.Animation.PrepareToJump)
                                {
                                    self.lizard.EnterAnimation(Lizard.Animation.Jumping, true);
                                }
                            }
                        }
                    }
                }
                else if (self.controlledJumpFinder != null)
                {
                    // Outside safari control the controlled finder is discarded.
                    self.controlledJumpFinder.Destroy();
                    self.controlledJumpFinder = null;
                }
                // The per-state update runs last, after input may have changed the animation this
                // tick.
                if (self.lizard.animation == Lizard.Animation.Jumping)
                {
                    self.JumpingUpdate();
                }
                else if (self.InStandardRunMode)
                {
                    self.RunningUpdate();
                }
                // Smoke is forgotten once deleted or left in another room, so the next jump makes
                // a fresh smoke object.
                if (self.smoke != null && (self.smoke.slatedForDeletetion || self.smoke.room != self.lizard.room))
                {
                    self.smoke = null;
                }
            }
            else orig(self);
        }


        public static void LizardAggressiveBehavior(On.LizardAI.orig_AggressiveBehavior orig, LizardAI self, Tracker.CreatureRepresentation target, float tongueChance)
        {
            // For a controlled, safari-controlled lizard, the AI's aggression only shapes the jaw
            // to match the current animation and records focusCreature; the casual target is
            // cleared and orig's attack decisions never run.
            if (Main.isParasiteControlled(self.creature) && self.lizard.safariControlled)
            {
                self.casualAggressionTarget = null;
                if (self.lizard.animation == Lizard.Animation.PrepareToLounge)
                {
                    self.lizard.JawOpen = Mathf.Lerp(self.lizard.JawOpen, 0.2f, 0.2f);
                }
                else if (self.lizard.animation == Lizard.Animation.Lounge)
                {
                    self.lizard.JawOpen += 0.2f;
                }
                else if (self.lizard.animation == Lizard.Animation.ShootTongue)
                {
                    if (self.lizard.tongue.Out)
                    {
                        self.lizard.JawOpen += 0.1f;
                    }
                    else
                    {
                        self.lizard.JawOpen = Mathf.Lerp(self.lizard.JawOpen, UnityEngine.Random.value, 0.2f);
                    }
                }
                self.focusCreature = target;
            }
            else orig(self, target, tongueChance);
        }

        public static void LizardEnterAnimation(On.Lizard.orig_EnterAnimation orig, Lizard self, Lizard.Animation anim, bool forceAnimationChange)
        {
            // For a controlled lizard, blocks ShootTongue unless allowed and the room is on
            // screen, Spit unless allowed, PrepareToLounge unless pickup is held, and HearSound
            // always. The allow flag is cleared on every call, so one permission from LizardAct
            // covers exactly one EnterAnimation call.
            if (Main.isParasiteControlled(self) && (anim == Lizard.Animation.ShootTongue && !(Main.allowSpitTongue && self.room.BeingViewed) || anim == Lizard.Animation.Spit && !Main.allowSpitTongue || anim == Lizard.Animation.PrepareToLounge && (self.inputWithDiagonals == null || !self.inputWithDiagonals.Value.pckp) || anim == Lizard.Animation.HearSound))
            {
                Main.allowSpitTongue = false;
            }
            else
            {
                Main.allowSpitTongue = false;
                orig(self, anim, forceAnimationChange);
            }
        }

        /// <summary>
        /// orig runs first so the jump module, if the lizard's type has one, already exists. Only
        /// lizards that had a module here count as jump-module lizards; modules added later in
        /// LizardAct are not marked.
        /// </summary>
        public static void LizardCtor(On.Lizard.orig_ctor orig, Lizard self, AbstractCreature abstractCreature, World world)
        {
            orig.Invoke(self, abstractCreature, world);
            if (self.jumpModule != null && self.vars() != null) 
            {
                self.vars().lizardHasJumpModule = true;
            }
        }

        public static void LizardTerrainImpact(On.Lizard.orig_TerrainImpact orig, Lizard self, int chunk, IntVector2 direction, float speed, bool firstContact)
        {
            // After orig, a hard first impact (speed over 38) while grabbed by a parasite, or
            // while controlled and held by a lizard, deals blunt damage of (speed - 38) / 42 with
            // 15 times that as stun. Example: speed 59 gives 0.5 damage and 7.5 stun.
            orig.Invoke(self, chunk, direction, speed, firstContact);
            if (firstContact && self.isGrabbed(false) && (self.grabbedByParasite() || Main.isParasiteControlled(self) && self.grabbedByType(typeof(Lizard))) && speed > 38f)
            {
                self.Violence(null, null, self.bodyChunks[chunk], null, Creature.DamageType.Blunt, (speed - 38f) / 42f, (speed - 38f) / 42f * 15f);
            }
        }

        public static void LizardBite(On.Lizard.orig_Bite orig, Lizard self, BodyChunk chunk)
        {

            // The 10-tick cooldown, counted down in LizardUpdate, stops every bite by any lizard
            // while it runs.
            if (self.vars().bitecooldown != 0)
            {
                return;
            }

            if (Main.isParasiteControlled(self))
            {
                // A controlled lizard holding something bites only while it is itself grabbed, and
                // never bites a creature still under new-to-room invincibility.
                if (self.grasps[0] != null && self.grabbedBy.Count == 0)
                {
                    return;
                }
                if (chunk != null && chunk.owner is Creature && (chunk.owner as Creature).newToRoomInvinsibility > 0)
                {
                    return;
                }
                self.biteControlReset = false;
                self.JawOpen = 0f;
                self.lastJawOpen = 0f;
                // A null chunk means bite at whatever is near: reach is 20, 30 for red and green,
                // 45 for train lizards. A nearby creature chunk is bitten by a recursive call,
                // since the cooldown is still 0; failing that the nearest item within reach is
                // grabbed and drawn with the lizard; otherwise a miss sound plays.
                if (chunk == null)
                {
                    float biteReach = 20f;
                    if (self.Template.type == CreatureTemplate.Type.RedLizard || self.Template.type == CreatureTemplate.Type.GreenLizard)
                    {
                        biteReach = 30f;
                    }
                    else if (self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard)
                    {
                        biteReach = 45f;
                    }

                    BodyChunk nearestCreature = Main.getNearestCreatureBodyChunkToLizard(self.room, self.mainBodyChunk);
                    PhysicalObject nearestProp = Main.getNearestPlayerItemToChunk(self.room, self.mainBodyChunk, biteReach, default(Vector2), true, null);

                    if (nearestCreature != null)
                    {
                        LizardBite(orig, self, nearestCreature);
                    }
                    else if (nearestProp != null)
                    {
                        self.Grab(nearestProp, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, self.lizardParams.biteDominance * UnityEngine.Random.value, true, true);
                        self.room.PlaySound(SoundID.Lizard_Jaws_Grab_Player, self.mainBodyChunk);
                        if (self.graphicsModule != null)
                        {
                            if (nearestProp is IDrawable)
                            {
                                self.graphicsModule.AddObjectToInternalContainer(nearestProp as IDrawable, 0);
                            }
                            else if (nearestProp.graphicsModule != null)
                            {
                                self.graphicsModule.AddObjectToInternalContainer(nearestProp.graphicsModule, 0);
                            }
                        }
                    }
                    else
                    {
                        self.room.PlaySound(SoundID.Lizard_Jaws_Shut_Miss_Creature, self.mainBodyChunk);
                    }

                    return;
                }
                // Non-creature objects that can be carried or eaten are picked up in grasp 0 and
                // added to the lizard's graphics container so they draw with it.
                if (chunk.owner is not Creature && (chunk.owner is PlayerCarryableItem || chunk.owner is IPlayerEdible))
                {
                    self.Grab(chunk.owner, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, self.lizardParams.biteDominance * UnityEngine.Random.value, true, true);
                    self.room.PlaySound(SoundID.Lizard_Jaws_Grab_Player, self.mainBodyChunk);
                    if (self.graphicsModule != null)
                    {
                        if (chunk.owner is IDrawable)
                        {
                            self.graphicsModule.AddObjectToInternalContainer(chunk.owner as IDrawable, 0);
                        }
                        else if (chunk.owner.graphicsModule != null)
                        {
                            self.graphicsModule.AddObjectToInternalContainer(chunk.owner.graphicsModule, 0);
                        }
                    }
                }
                else
                {
                    // The bitten chunk is dragged along by the head: head velocity times Lerp(head
                    // mass, 1.1, 0.5), divided by the chunk's mass when that is over 1. Example:
                    // head mass 0.5 and chunk mass 2 give 0.4 of the head velocity.
                    chunk.vel += self.mainBodyChunk.vel * Mathf.Lerp(self.mainBodyChunk.mass, 1.1f, 0.5f) / Mathf.Max(1f, chunk.mass);
                    bool damaged = false;
                    // Creatures take bite damage, except players while creaturesHarmPlayers is
                    // off.
                    if (chunk.owner is Creature && (Main.config.creaturesHarmPlayers.Value || chunk.owner is not Player))
                    {
                        LizardCustomDamageAttack(self, chunk, 1f, true);
                        damaged = true;
                    }
                    bool grabbedByNeck = false;
                    bool notReflected = true;
                    if (chunk.owner is Creature)
                    {
                        if ((chunk.owner as Creature).hitReflected(self.facingDirection()))
                        {
                            notReflected = false;
                        }
                    }
                    bool grabbed = false;
                    // A creature is grabbed when it is dead or dying, a lighter lizard, bitten on
                    // the neck without reflecting the hit, or a player. The last Grab argument is
                    // true only for non-neck bites on non-lizards that may be harmed.
                    if (chunk.owner is Creature && (Main.creatureDeadOrDying(chunk.owner as Creature) || (chunk.owner is Lizard && chunk.owner.TotalMass < self.TotalMass && (!((chunk.owner as Creature).getNeck() == chunk) | notReflected)) || (notReflected && (chunk.owner as Creature).getNeck() != null && chunk == (chunk.owner as Creature).getNeck()) || chunk.owner is Player))
                    {
                        grabbedByNeck = (notReflected && chunk == (chunk.owner as Creature).getNeck());

                        grabbed = self.Grab(chunk.owner, 0, chunk.index, Creature.Grasp.Shareability.NonExclusive, self.lizardParams.biteDominance * UnityEngine.Random.value, true, chunk != (chunk.owner as Creature).getNeck() && (Main.config.creaturesHarmPlayers.Value || chunk.owner is not Player) && chunk.owner is not Lizard);
                    }
                    // The cooldown is set whether the bite grabbed or missed.
                    self.vars().bitecooldown = 10;
                    // A lighter lizard that reflects the bite is stunned for 9 ticks per unit of
                    // mass difference. Example: 3.0 against 1.8 gives 10 ticks.
                    if (chunk.owner is Lizard && (chunk.owner as Creature).hitReflected(self.facingDirection()) && chunk.owner.TotalMass < self.TotalMass)
                    {
                        (chunk.owner as Creature).Stun((int)((self.TotalMass - chunk.owner.TotalMass) * 9f));
                    }
                    if (grabbed)
                    {
                        // A neck grab stuns the victim for 40 ticks; red lizards also strip the
                        // victim's grasps; players that cannot be harmed still get the grab sound.
                        if (grabbedByNeck)
                        {
                            (chunk.owner as Creature).Stun(40);
                        }
                        if (chunk.owner is Creature && (Main.config.creaturesHarmPlayers.Value || chunk.owner is not Player) && self.Template.type == CreatureTemplate.Type.RedLizard)
                        {
                            (chunk.owner as Creature).LoseAllGrasps();
                        }
                        if (!Main.config.creaturesHarmPlayers.Value && chunk.owner is Player) self.room.PlaySound(SoundID.Lizard_Jaws_Grab_Player, self.mainBodyChunk);
                        if (self.graphicsModule != null)
                        {
                            if (chunk.owner is IDrawable)
                            {
                                self.graphicsModule.AddObjectToInternalContainer(chunk.owner as IDrawable, 0);
                            }
                            else if (chunk.owner.graphicsModule != null)
                            {
                                self.graphicsModule.AddObjectToInternalContainer(chunk.owner.graphicsModule, 0);
                            }
                        }
                    }
                    else if (!damaged)
                    {
                        // The miss sound plays only when the bite neither grabbed nor damaged
                        // anything.
                        self.room.PlaySound(SoundID.Lizard_Jaws_Shut_Miss_Creature, self.mainBodyChunk);
                    }
                }
            }
            else
            if (chunk != null && chunk.owner is Lizard or Vulture && Main.isParasiteControlled(chunk.owner as Creature))
            {
                // An AI lizard biting a parasite-controlled lizard or vulture follows the same
                // gates as above. When its template eats the target it always tries to grab;
                // otherwise it tries half the time, and only if the target weighs under 1.2 times
                // itself.
                if (self.grasps[0] != null && self.grabbedBy.Count == 0)
                {
                    return;
                }
                if ((chunk.owner as Creature).newToRoomInvinsibility > 0)
                {
                    return;
                }
                self.biteControlReset = false;
                self.JawOpen = 0f;
                self.lastJawOpen = 0f;
                chunk.vel += self.mainBodyChunk.vel * Mathf.Lerp(self.mainBodyChunk.mass, 1.1f, 0.5f) / Mathf.Max(1f, chunk.mass);
                bool shouldGrab = false;
                if (chunk.owner is not Creature || self.Template.CreatureRelationship(chunk.owner as Creature).type != CreatureTemplate.Relationship.Type.Eats)
                {
                    if (UnityEngine.Random.value < 0.5f && chunk.owner.TotalMass < self.TotalMass * 1.2f)
                    {
                        shouldGrab = true;
                    }
                    else if (chunk.owner is not Creature && chunk.owner.TotalMass < self.TotalMass * 1.2f)
                    {
                        shouldGrab = true;
                    }
                }
                else
                {
                    shouldGrab = true;
                }
                if (shouldGrab)
                {
                    shouldGrab = self.Grab(chunk.owner, 0, chunk.index, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, self.lizardParams.biteDominance * UnityEngine.Random.value, true, false);
                }
                // A lighter lizard reflecting the bite is stunned 8 ticks per unit of mass
                // difference, one less per unit than in the controlled branch.
                if (chunk.owner is Lizard && (chunk.owner as Creature).hitReflected(self.facingDirection()) && chunk.owner.TotalMass < self.TotalMass)
                {
                    (chunk.owner as Creature).Stun((int)((self.TotalMass - chunk.owner.TotalMass) * 8f));
                }
                self.vars().bitecooldown = 10;
                if (shouldGrab)
                {
                    if (self.Template.type == CreatureTemplate.Type.RedLizard)
                    {
                        (chunk.owner as Creature).LoseAllGrasps();
                    }
                    // A successful grab is reported to the AI through BitCreature, red lizards
                    // strip the victim's grasps, and the victim is drawn with the lizard.
                    self.AI.BitCreature(chunk);
                    if (self.graphicsModule != null)
                    {
                        if (chunk.owner is IDrawable)
                        {
                            self.graphicsModule.AddObjectToInternalContainer(chunk.owner as IDrawable, 0);
                        }
                        else if (chunk.owner.graphicsModule != null)
                        {
                            self.graphicsModule.AddObjectToInternalContainer(chunk.owner.graphicsModule, 0);
                        }
                    }
                }
                // The target's stun is saved after the reflect stun above and restored after the
                // damage, so these AI bites hurt a controlled creature without stunning it
                // further.
                int stunVal = (chunk.owner as Creature).stun;
                LizardCustomDamageAttack(self, chunk, 1f, false);
                self.room.PlaySound((chunk.owner is Player) ? SoundID.Lizard_Jaws_Grab_Player : SoundID.Lizard_Jaws_Grab_NPC, self.mainBodyChunk);
                (chunk.owner as Creature).stun = stunVal;
            }
            else
            {
                // Every other bite is left to the game.
                orig.Invoke(self, chunk);
            }
        }
    }
}
