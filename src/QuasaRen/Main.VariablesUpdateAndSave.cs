/*
 * Holds and updates the per-creature state of a creature that a player may take control of, and
 * saves and loads that state. Update runs each tick. It counts input and room timers, applies
 * healing, sickness and malnourishment, carries or grabs queued creatures, and pulls controlled
 * long-bodied creatures back out of terrain. ToString writes Key<cC>value<cB> entries and
 * FromString reads them back. Fields that must arrive together, such as the vulture mask values,
 * are gathered first and applied only when complete. The setController, setControlled and clear
 * methods link a slugcat to the creature it steers, and the attack lists match creatures by ID
 * number.
 */
using Pom;
using System;
using System.Linq;
using BepInEx;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour;
using Random = UnityEngine.Random;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using MoreSlugcats;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using On;
using On.MoreSlugcats;
using System.Security.Permissions;
using System.Security;
using SlugBase.DataTypes;
using Action = System.Action;

namespace QuasaRen;

public partial class Main
{
    public partial class ParasiteVariables
    {
        //update once a second.
        public void Update(Creature self, bool eu)
        {
            // The per-chunk position cache is created on the first Update and sized once to the
            // body chunk count; NewRoom and clearController empty it but keep the array.
            if (positionsInBoundaries == null)
            {
                positionsInBoundaries = new Vector2?[self.bodyChunks.Length];
            }
            // One row per body chunk connection. Columns 0 and 1 hold the two chunk positions from
            // the last tick they could see each other, and column 2 holds the middle of the tile
            // between them.
            if(chunkConnectionsLastPosWVisual == null)
            {
                chunkConnectionsLastPosWVisual = new Vector2?[self.bodyChunkConnections.Length, 3];
            }
            // unconscioustime counts unconscious ticks in a row and returns to zero on the first
            // conscious tick.
            if (!self.Consious)
                unconscioustime++;
            else
                unconscioustime = 0;

            // Slot count depends on species: three for a vulture, two for a lizard, one for a
            // scavenger. Any other species that passes canCarrySlugcat keeps a null array, so this
            // check runs again on every tick.
            if (carrying == null && Extensions.canCarrySlugcat(self))
            {
                if(self is Vulture)
                carrying = new Player[3];
                else if(self is Lizard)
                carrying = new Player[2];
                else if(self is Scavenger)
                carrying = new Player[1];
            }
            // timeinroom is zeroed by NewRoom and sets the timing of the every-60-ticks health
            // step below.
            timeinroom++;

            // pckpheld counts the ticks pickup has been held without a break.
            if(self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.pckp)
            {
                pckpheld++;
            }
            else pckpheld = 0;

            // mpheld counts ticks where the controlling player holds map alone; pressing jump,
            // pickup or throw as well resets it.
            if(controller != null && controller.input[0].mp && !controller.input[0].jmp && !controller.input[0].pckp && !controller.input[0].thrw)
            {
                mpheld++;
            }
            else mpheld = 0;

            // Only nonzero horizontal input overwrites lastinputxdir, so the last facing survives
            // while the stick is idle.
            if(self.inputWithDiagonals != null)
            if (self.inputWithDiagonals.Value.x != 0)
                lastinputxdir = self.inputWithDiagonals.Value.x;

            
            // lastpckp counts ticks since the last new pickup press. It returns to zero only on
            // the tick pickup goes from up to down, so it keeps growing while pickup is held.
            lastpckp++;
            if (self.inputWithoutDiagonals != null && self.lastInputWithoutDiagonals != null)
            if (self.inputWithoutDiagonals.Value.pckp && !self.lastInputWithoutDiagonals.Value.pckp)
            {
                lastpckp = 0;
            }
            // A zero aim is replaced by a random direction of length 300, the same scale the
            // directional input below uses.
            if(aim == Vector2.zero)
            {
                aim = Custom.RNV() * 300f;
            }
            // The region is taken only while nativeregion is empty, so a non-empty value, such as
            // one read by FromString, is never replaced here.
            if (nativeregion == "" && creature.world != null && creature.world.region != null)
            {
                nativeregion = creature.world.region.name;
                    CustomLog("set creature native region: " + nativeregion);
            }
            // Directional input sets aim to the input vector scaled by 300; for example x = 1, y =
            // -1 gives (300, -300).
            if (self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.AnyDirectionalInput)
            {
                this.aim = new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 300f;
            }
            // controldelay drops by one per tick. On the tick it reaches zero the creature becomes
            // controlled and a ping plays in the first camera's room, so a delay of 1 gives
            // control on the next Update.
            if (controldelay > 0)
            {
                controldelay--;
                if (controldelay == 0)
                {
                    self.abstractCreature.controlled = true;
                    if(Main.game.cameras[0].room != null)
                    Main.game.cameras[0].room.PlaySound(SoundID.Moon_Wake_Up_Swarmer_Ping, 0f, 1f, 1f);
                }
            }
            // The roll happens once, and a loaded KnowsAboutParasite also sets knowledgeset. A
            // train lizard always knows and a red lizard never does. Other creatures need both
            // config options and a seeded roll below 0.09 for players or 0.27 for others, so the
            // same creature ID gives the same answer every time.
            if(!knowledgeset && creature.world != null && creature.creatureTemplate != null)
            {
                knowledgeset = true;
                knowsAboutParasite = self.Template.type == MoreSlugcatsEnums.CreatureTemplateType.TrainLizard
                    || (self.Template.type != CreatureTemplate.Type.RedLizard && Main.config.randomKnowledge.Value 
                    && Main.config.controlOnConsumption.Value && creature.world.game.SeededRandom(creature.ID.RandomSeed + 6812) < (self is Player ? 0.09f : 0.27f));
            }
            if (!self.dead)
            {
                if (self.State is HealthState) {
                    HealthState healthState = (HealthState)self.State;
                    // Health changes only on ticks 60, 120 and so on in a room. For example, with
                    // maxhealth 1, a controlled creature that is not sick gains 0.015 per step
                    // until it reaches 0.5, or 1.0 if revived.
                    if(timeinroom % 60 == 0)
                    {
                        if(controllerabstract != null)
                        {
                            if (!sick)
                            {
                                // The target is checked before adding, so health can pass the
                                // target by up to one step. Negative health never heals here.
                                if (healthState.health < (revived ? maxhealth : maxhealth / 2f) && healthState.health >= 0f) //heals to 50% max health or 100% if revived
                                {
                                    healthState.health += 0.015f * maxhealth;
                                }
                            }
                            else
                            {
                                if (healthState.health >= 0f)
                                {
                                    // Sick loss grows with sicktime; sicktime 4 takes 0.03 per
                                    // step.
                                    healthState.health -= (sicktime) * 0.0075f;
                                }
                            }
                        }
                        else
                        {
                            // Without a controller, sickness drains at the same rate. A revived
                            // creature that is not sick loses 0.04 plus 0.015 per sicktime each
                            // step, with no lower bound checked here.
                            if (sick)
                            {
                                healthState.health -= (sicktime) * 0.0075f;
                            }
                            else
                            if (wasrevived)
                            {
                                healthState.health -= 0.04f + (sicktime) * 0.015f;
                            }
                        }
                    }
                    // The clamp runs on every tick, so it also catches the overshoot from the
                    // healing step.
                    if (healthState.health > maxhealth)
                    {
                        healthState.health = maxhealth;
                    }
                }
                // Each chunk gets a random push of (1 + sicktime) * 0.15 every tick. A stun starts
                // with chance sicktime * 0.025 and lasts a random 2 up to sicktime * 6 - 1 ticks,
                // since the integer Random.Range excludes its maximum; a longer current stun is
                // kept. With sicktime 2 that is a push of 0.45, a 5% chance, and a stun of 2 to 11
                // ticks.
                if (sick)
                {
                    foreach(var bdchnk in self.bodyChunks)
                    {
                        bdchnk.vel += Custom.RNV() * ((1f + sicktime) * 0.15f);
                    }
                    if (Random.value < sicktime * 0.025f)
                    {
                        self.stun = Mathf.Max(self.stun, Random.Range(2, sicktime * 6));
                    }
                }
            }
                    
            // The cooldown drops one per tick, and one death chance is taken back on the tick it
            // reaches zero.
            if (deathchancecooldown > 0)
            {
                deathchancecooldown--;
                if (deathchancecooldown == 0)
                {
                    this.deathchances--;
                }
            }
            // Null slots and creatures that are not realized are skipped and stay queued for a
            // later tick.
            if(grabentitiesonexitden.ItemCount() > 0)
            {
                for(int i = 0; i < grabentitiesonexitden.Length; i++)
                {
                    AbstractCreature a = grabentitiesonexitden[i];
                    if(a == null || a.realizedCreature == null)
                        continue;

                    // A queued creature that something already holds is dropped from the queue,
                    // and Update returns at once, so nothing after this loop runs on that tick.
                    if(a.realizedCreature.isGrabbed(false))
                    {
                        grabentitiesonexitden[i] = null;
                        return;
                    }

                    CustomLog("GRAB ENTITY: " + a);
                        // A slugcat goes onto the back while a carrying slot is free. Anything
                        // else is taken with grasp 0 on a chunk index from the integer
                        // Random.Range(0, count - 1), which excludes its maximum.
                        if(a.realizedCreature is Player && Extensions.canCarrySlugcat(self) && carrying.ItemCount() < carrying.Length)
                        {
                            this.putSlugcatOnBack(self, a.realizedCreature as Player);
                        }
                        else
                            self.Grab(a.realizedCreature, 0, Random.Range(0, a.realizedCreature.bodyChunks.Length - 1), Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);

                    // The grabbed creature's chunks are snapped onto the carrier's main chunk so
                    // it starts where it is held.
                    foreach(var bdchnk in a.realizedCreature.bodyChunks)
                    {
                        bdchnk.HardSetPosition(self.mainBodyChunk.pos);
                    }
                    
                    grabentitiesonexitden[i] = null;
                }
            }
            SlugcatCarryUpdate(self, eu);

            
            // This runs only for a controlled lizard, centipede or daddy long legs that is not
            // entering a shortcut and is not in a gate room. Both passes below move chunks back to
            // where they could last reach each other.
            if((self is Lizard || self is Centipede || self is DaddyLongLegs) && self.enteringShortCut == null && controller != null && self.room != null && !self.room.abstractRoom.gate) //prevent stuck in walls shit for big jumpy ones
            {
                // Daddy long legs skip the connection pass. When a wall comes between two
                // connected chunks, the chunk nearer the saved midpoint tile is pulled toward the
                // other chunk's last seen position. The added speed is 0.35 times its distance
                // from that midpoint, so a chunk 20 units away gains 7.
                if(!(self is DaddyLongLegs) && chunkConnectionsLastPosWVisual != null)
                for(int i = 0; i < self.bodyChunkConnections.Length; i++)
                {
                    var con = self.bodyChunkConnections[i];
                    if(con.type != PhysicalObject.BodyChunkConnection.Type.Normal || !con.active)
                        continue;

                    if(self.room.VisualContact(con.chunk1.pos, con.chunk2.pos))
                    {
                        chunkConnectionsLastPosWVisual[i, 0] = con.chunk1.pos;
                        chunkConnectionsLastPosWVisual[i, 1] = con.chunk2.pos;
                            chunkConnectionsLastPosWVisual[i, 2] = self.room.MiddleOfTile(Vector2.Lerp(con.chunk1.pos, con.chunk2.pos, 0.5f));
                    }
                    else
                    {
                            if(chunkConnectionsLastPosWVisual[i, 2] != null)
                        {
                                var dist1 = Custom.Dist(con.chunk1.pos, chunkConnectionsLastPosWVisual[i, 2].Value);
                                var dist2 = Custom.Dist(con.chunk2.pos, chunkConnectionsLastPosWVisual[i, 2].Value);

                                if(dist1 < dist2)
                                {
                                    var dir = Custom.DirVec(con.chunk1.pos, chunkConnectionsLastPosWVisual[i, 1].Value);
                                    con.chunk1.vel += dir * dist1 * 0.35f;
                                }
                                else
                                {
                                    var dir = Custom.DirVec(con.chunk2.pos, chunkConnectionsLastPosWVisual[i, 0].Value);
                                    con.chunk2.vel += dir * dist2 * 0.35f;
                                }
                        }
                    }
                }
            
                // Each chunk's last position in a non-solid tile is saved. A chunk that can no
                // longer see its saved open spot is put back there. lastPos is set as well, so no
                // movement between the two spots is left.
                if(positionsInBoundaries != null)
                for(int i = 0; i < self.bodyChunks.Length; i++)
                {
                    var bdchnk = self.bodyChunks[i];
                    var tilePos = self.room.GetTilePosition(bdchnk.pos);
                    if((positionsInBoundaries[i] != null && !self.room.GetTile(positionsInBoundaries[i].Value).SolidOutOfBoundsCheck(self.room, bdchnk) && !self.room.VisualContactOutOfBounds(positionsInBoundaries[i].Value, bdchnk.pos, bdchnk, new IntVector2?(self.room.GetTilePosition(positionsInBoundaries[i].Value)))))
                    {
                        bdchnk.pos = positionsInBoundaries[i].Value;
                        bdchnk.lastPos = positionsInBoundaries[i].Value;
                    }
                    else
                    {
                        if (!self.room.GetTile(tilePos).SolidOutOfBoundsCheck(self.room, bdchnk))
                        {
                            positionsInBoundaries[i] = new Vector2?(bdchnk.pos);
                        }
                    }
                }
            }
        
            // maskGfx exists only between onGraphicsCreated for a non-Miros vulture and
            // onGraphicsRemoved.
            if (maskGfx != null)
            {
                maskGfx.Update();
            }
            // In story mode a controlled creature with no food meter gets one on the first
            // camera's HUD. A null maxFood still gets one, but a maxFood of 0 does not. The
            // myFoodMeter check stops a second meter while one is found.
            if(storysession && controller != null && self.myFoodMeter() == null && (self.maxFood() == null || self.maxFood().Value > 0))
            {
                CreatureFoodMeter meter = new CreatureFoodMeter(Main.game.cameras[0].hud, self);
                Main.game.cameras[0].hud.AddPart(meter);
            }

            if(!(self is Scavenger))
            {
                if (swallowedObjects.Count > 0)
                {
                    // The list runs from the end so that RemoveAt does not shift an entry that has
                    // not been updated yet. An entry leaves once its Update returns true.
                    for(int i = swallowedObjects.Count - 1; i >= 0; i--)
                    {
                        if (swallowedObjects[i].Update(eu))
                            swallowedObjects.RemoveAt(i);
                    }
                    // While anything is swallowed the head jitters by 0.225 of its radius, and a
                    // lizard's jaw is held at 0.75.
                    self.getHead().vel += Custom.RNV() * self.getHead().rad * 0.225f;
                        if(self is Lizard)
                    (self as Lizard).JawOpen = 0.75f;
                }
            }

            if(self is Lizard || self is Scavenger)
            VineGrabUpdate(self);

            // pacifiedGrabTime counts the ticks the creature is held and resets on release.
            if (self.isGrabbed(true))
                pacifiedGrabTime++;
            else
                pacifiedGrabTime = 0;
            
            // grabnodrop counts down to zero and stays there.
            if(grabnodrop > 0)
            {
                grabnodrop--;
            }

            // The malnourishment steps below run only while malnourished is above zero; otherwise
            // Update ends here.
            if(malnourished <= 0)
                return;

            // A gliding, unstunned vulture counts as exerting itself even when it moves slowly.
            bool vultGlide = self is Vulture && self.stun == 0 &&(self as Vulture).AnyFly();

            // malbreath rises by 0.00075 times malnourishedFac on each moving tick, or 0.001 times
            // while gliding, up to 1. It falls by 0.00225 at rest. With malnourishedFac 2 and
            // steady movement it climbs 0.0015 a tick and reaches 1 after about 667 ticks.
            if (self.mainBodyChunk.vel.magnitude > 1.5f || vultGlide)
            {
                malbreath = Mathf.Min(malbreath + (vultGlide ? 0.001f : 0.00075f) * malnourishedFac, 1f);
            }
            else
            {
                malbreath = Mathf.Max(malbreath - 0.00225f, 0f);
            }
            // The first test can pass only once malbreath is over 0.5; at 0.8 it passes when
            // Random.value is above 0.4, so 60% of ticks. The second is a flat malnourishedFac *
            // 0.075 chance that lizards skip while preparing to jump or jumping. Either one stuns
            // for at least 10 ticks.
            if (Random.value * 0.5f > 1f - malbreath || (Random.value < (malnourishedFac * 0.075f) && (!(self is Lizard) || (self as Lizard).animation != Lizard.Animation.PrepareToJump && (self as Lizard).animation != Lizard.Animation.Jumping) ))
            {
                self.stun = Mathf.Max(10, self.stun);
            }
        }
        /// <summary>
        /// Counters tied to the old room are reset. The position caches are emptied because
        /// positions from the old room do not apply in the new one.
        /// </summary>
        public void NewRoom()
        {
            timeinroom = 0;
            pckpheld = 0;
            mpheld = 0;
            takefood = 0;
            takefoodrate = 0;

            if(positionsInBoundaries != null)
            for(int i = 0; i < positionsInBoundaries.Length; i++)
            {
                positionsInBoundaries[i] = null;
            }
            if(chunkConnectionsLastPosWVisual != null)
            for(int i = 0; i < chunkConnectionsLastPosWVisual.GetLength(0); i++)
            {
                    chunkConnectionsLastPosWVisual[i, 0] = null;
                    chunkConnectionsLastPosWVisual[i, 1] = null;
                    chunkConnectionsLastPosWVisual[i, 2] = null;
            }
        }
        /// <summary>
        /// Each value is written as Key&lt;cC&gt;value&lt;cB&gt;. Lists inside a value use their
        /// own separators (&lt;atkB&gt;, &lt;rparacB&gt;, &lt;hslC&gt;, &lt;cnMask&gt;), which
        /// FromString splits on again.
        /// </summary>
        public override string ToString()
        {
            string saved = "";

            // UsedToParasite is saved only for slugcat NPCs.
            if (this.creature.creatureTemplate.type == MoreSlugcatsEnums.CreatureTemplateType.SlugNPC)
            {
                saved = saved + "UsedToParasite<cC>" + this.usedToParasite.ToString() + "<cB>";
            }
            // NativeRegion is always written, even when empty.
            saved = saved + "NativeRegion<cC>" + nativeregion + "<cB>";
            // An unrolled creature writes no knowledge key, so it rolls after loading, with the
            // same seeded result.
            if(knowledgeset)
            saved = saved + "KnowsAboutParasite<cC>" + knowsAboutParasite.ToString() + "<cB>";
            string attackOnSightStr = "AttackOnSight<cC>";
            bool hasTargets = false;
            foreach (AttackThisCreature attk in attackOnSight)
            {
                // Only persistent targets are written. hasTargets becomes true for any entry, so
                // the key can be written with an empty list.
                if (attk.persist)
                {
                    attackOnSightStr += "<atkB>" + attk.id.ToString();
                }
                hasTargets = true;
            }
            attackOnSightStr += "<cB>";
            if (hasTargets)
            {
                saved += attackOnSightStr;
            }
            // Only scavengers in story mode save known creatures, and entries expired at the
            // current cycle are left out. The key is written only if one entry remains, because
            // firstknownpara stays true otherwise.
            if (this.creature.creatureTemplate.IsScavenger() && this.knownparasitizedcreatures.Count > 0 && Main.storysession)
            {
                    bool firstknownpara = true;
                    string knownparacreatures = "KnownParasiticCreatures<cC>";
                    foreach(var kpc in knownparasitizedcreatures)
                    {
                        if(kpc.Expired(Main.game.GetStorySession.saveState.cycleNumber))
                            continue;

                        knownparacreatures += (firstknownpara ? "" : "<rparacB>") + kpc.ToString();
                        firstknownpara = false;
                    }
                    if(!firstknownpara)
                saved += knownparacreatures + "<cB>";
            }
            if (this.creature.creatureTemplate.IsVulture)
            {
                // The override is saved only when this is not the vulture's own removed mask and
                // both colors exist. FromString applies a mask only if OverrideMask, MaskKing,
                // both colors and the seed all parse, so these five are written together. Each
                // color is saved as hue, saturation and lightness joined by <hslC>.
                if(this.vultureOverrideMask && !vultureUsedRemovedMask && vultureMaskColorA != null && vultureMaskColorB != null)
                {
                    saved = saved + "OverrideMask<cC>" + true.ToString() + "<cB>";
                    saved = saved + "MaskKing<cC>" + vultureMaskKing + "<cB>";
                    saved = saved + "MaskColorA<cC>" + vultureMaskColorA.Value.hue.ToString() + "<hslC>" 
                    + vultureMaskColorA.Value.saturation.ToString() + "<hslC>" 
                    + vultureMaskColorA.Value.lightness.ToString() + "<cB>";
                    saved = saved + "MaskColorB<cC>" + vultureMaskColorB.Value.hue.ToString() + "<hslC>" 
                    + vultureMaskColorB.Value.saturation.ToString() + "<hslC>" 
                    + vultureMaskColorB.Value.lightness.ToString() + "<cB>";
                    saved = saved + "MaskColorSeed<cC>" + vultureMaskColorSeed + "<cB>";
                    if(vultureOverrideSprite != "")
                    {
                        saved = saved + "SpriteOverride<cC>" + vultureOverrideSprite + "<cB>";
                    }    
                }
                // Seen mask IDs are joined by <cnMask>, with no separator before the first.
                if(vultureSeenMasks.Count > 0)
                {
                    saved += "SeenMasks<cC>";

                    for (int i = 0; i < vultureSeenMasks.Count; i++)
                    {
                        saved = saved + (i == 0 ? "" : "<cnMask>") + vultureSeenMasks[i];
                    }

                    saved += "<cB>";
                }
            }
            if (this.creature.creatureTemplate.type == CreatureTemplate.Type.Centipede)
            {
                saved = saved + "AddSize<cC>" + this.centipedeAddSize.ToString() + "<cB>";
                // GrowNextCycle is true for a controlled centipede whose food has reached maxFood,
                // and FromString then adds 0.095 to AddSize.
                saved = saved + "GrowNextCycle<cC>" + (this.controller != null && this.food >= this.maxFood).ToString() + "<cB>";
                if(this.controller != null && this.food >= this.maxFood)
                {
                    CustomLog("CENTIPEDE GROWTH!");
                }
            }
            // Food and its decrement are saved only while controlled and with food at zero or
            // more. FromString reads them into storedFood and fooddecrement.
            if (this.controller != null)
            {
                if (this.food >= 0)
                {
                    saved = saved + "Food<cC>" + this.food.ToString() + "<cB>";
                    saved = saved + "FoodDecrement<cC>" + this.foodToHibernate.ToString() + "<cB>";
                }
            }
            // A negative malnourished value writes no key, so it is not loaded back.
            if (this.malnourished >= 0)
            {
                saved = saved + "MalnourishedTime<cC>" + this.malnourished.ToString() + "<cB>";
            }
            return saved;
        }
        public void onRealized(Creature realizedCreature)
        {
        }
        public void onGraphicsCreated(Creature realizedCreature, GraphicsModule graphicsModule)
        {
            if (realizedCreature is Vulture && !(realizedCreature as Vulture).IsMiros)
            {
                    // The mask sprite index is placed right after the vulture's own sprites and, for a non-king, its appended arrow.
                    maskGfx = new VultureMaskGraphics(realizedCreature, VultureMask.MaskType.NORMAL, (graphicsModule as VultureGraphics).TotalSprites + ((realizedCreature as Vulture).IsKing ? 0 : 1), "");
                    // The graphics object is built with the normal type and then switched to king
                    // when the saved state says so. The saved seed is passed to GenerateColor, so
                    // the same seed rebuilds the same mask colors.
                    maskGfx.maskType = vultureMaskKing ? VultureMask.MaskType.KING : VultureMask.MaskType.NORMAL;
                    maskGfx.GenerateColor(this.vultureMaskColorSeed);
                    maskGfx.overrideSprite = vultureOverrideSprite;
            }
        }
        public void onGraphicsRemoved(Creature realizedCreature)
        {
            // With maskGfx null, Update stops calling its Update.
            this.maskGfx = null;
        }
        /// <summary>
        /// Each element of s is one Key&lt;cC&gt;value entry, and unknown keys are skipped. The
        /// loop stops before the last element, which matches the empty piece left after a trailing
        /// &lt;cB&gt;. Mask values are held in locals until every entry has been read.
        /// </summary>
        public void FromString(string[] s, CreatureState state)
        {
            bool? overridevmask = null;
            bool? vultureKing = null;
            HSLColor? vultureA = null;
            HSLColor? vultureB = null;

            int? vultureSeed = null;

            string spriteOverride = "";

            bool growthnextcycle = false;
            for (int i = 0; i < s.Length - 1; i++)
            {
                string[] keyValue = Regex.Split(s[i], "<cC>");
                string key = keyValue[0];
                    if(key == "UsedToParasite")
                    {
                        bool.TryParse(keyValue[1], out this.usedToParasite);
                    }
                    else
                    if(key == "KnowsAboutParasite")
                    {
                        knowledgeset = true;
                        bool.TryParse(keyValue[1], out knowsAboutParasite);
                    }
                    else
                    if(key == "KnownParasiticCreatures")
                    {
                        // Each remembered creature is parsed by itself, and entries that fail are
                        // dropped.
                        string[] splittedparasitecreatures = Regex.Split(keyValue[1], "<rparacB>");
                        if(splittedparasitecreatures.Length == 0)
                            continue;

                        foreach(string parasite in splittedparasitecreatures)
                        {
                            RememberedParasiticCreature? rememberedPara;
                            if(RememberedParasiticCreature.FromString(parasite, out rememberedPara))
                            {
                                knownparasitizedcreatures.Add(rememberedPara.Value);
                            }
                        }
                    }
                    else
                    if(key == "AttackOnSight")
                    {
                        // ToString puts <atkB> before every ID, so "<atkB>12<atkB>40" splits into
                        // "", "12" and "40". The empty piece fails to parse, leaving IDs 12 and
                        // 40, both loaded as persistent.
                        string[] attackOnSights = Regex.Split(keyValue[1], "<atkB>");
                        foreach(string attack in attackOnSights)
                        {
                            int id = -1;
                            bool success = int.TryParse(attack, out id);
                            if(success){
                                attackOnSight.Add(new AttackThisCreature(id, true));
                            }
                        }
                    }
                    else
                    if(key == "NativeRegion")
                    {
                        // A value that itself contains "NativeRegion" is logged and thrown away
                        // instead of becoming the region name.
                        if(!keyValue[1].Contains("NativeRegion"))
                        {
                            nativeregion = keyValue[1];
                            CustomLog(this.creature + " saved Native Region? " + nativeregion);
                        }
                        else
                        {
                            CustomLog(this.creature + " discarding native region: contains nativeregion key in value");
                        }
                    }
                    else
                    if(key == "OverrideMask")
                    {
                        // Only the key's presence counts; its value is not read.
                        overridevmask = true;
                    }
                    else if(key == "MaskKing")
                    {
                        bool king;
                        if(bool.TryParse(keyValue[1], out king))
                        {
                            vultureKing = king;
                        }
                    }
                    else
                    if(key == "MaskColorSeed")
                    {
                        int seed;
                        if(int.TryParse(keyValue[1], out seed))
                        vultureSeed = seed;
                    }
                    else
                    if(key == "MaskColorA")
                    {
                        string[] hslvalues = Regex.Split(keyValue[1], "<hslC>");
                        if(hslvalues != null && hslvalues.Length == 3)
                        {
                            float hue, sat, light;
                            if(float.TryParse(hslvalues[0], out hue) && float.TryParse(hslvalues[1], out sat) && float.TryParse(hslvalues[2], out light))
                            {
                                vultureA = new HSLColor(hue, sat, light); 
                            }
                        }
                    }
                    else
                    if(key == "MaskColorB")
                    {
                        string[] hslvalues = Regex.Split(keyValue[1], "<hslC>");
                        if(hslvalues != null && hslvalues.Length == 3)
                        {
                            float hue, sat, light;
                            if(float.TryParse(hslvalues[0], out hue) && float.TryParse(hslvalues[1], out sat) && float.TryParse(hslvalues[2], out light))
                            {
                                vultureB = new HSLColor(hue, sat, light); 
                            }
                        }
                    }
                    else
                    if(key == "SpriteOverride")
                    {
                        spriteOverride = keyValue[1];
                    }
                    else
                    if (key == "AddSize")
                    {
                        float.TryParse(keyValue[1], out this.centipedeAddSize);
                    }
                    else
                    if (key == "GrowNextCycle")
                    {
                        bool.TryParse(keyValue[1], out growthnextcycle);
                        // A centipede set to grow also gets centipedeClearShells from the same
                        // flag.
                        centipedeClearShells = growthnextcycle;
                    }
                    else
                    if (key == "Exposed")
                    {
                        bool.TryParse(keyValue[1], out exposure.exposed);
                    }
                    else
                    if (key == "Food")
                    {
                        // foodLoaded is set only when the value parses as an integer.
                        if(int.TryParse(keyValue[1], out storedFood))
                        foodLoaded = true;
                    }
                    else
                    if (key == "FoodDecrement")
                    {
                        int.TryParse(keyValue[1], out fooddecrement);
                    }
                    else
                    if (key == "MalnourishedTime")
                    {
                        int.TryParse(keyValue[1], out malnourished);
                    }
                    else
                    if(key == "SeenMasks")
                    {
                        string[] seenMasks = Regex.Split(keyValue[1], "<cnMask>");
                        for(int j = 0; j < seenMasks.Length; j++)
                        {
                            int maskID;
                            if(int.TryParse(seenMasks[j], out maskID))
                            {
                                vultureSeenMasks.Add(maskID);
                            }
                        }
                    }
            }
            // Growth is applied after the loop, so the position of GrowNextCycle among the keys
            // makes no difference.
            if (growthnextcycle)
            {
                this.centipedeAddSize += 0.095f;
            }
            // A partial set of mask values leaves the mask fields unchanged.
            // vultureMaskCanBeSwitched copies the override flag, and a missing SpriteOverride
            // gives an empty override.
            if(overridevmask != null && vultureSeed != null && vultureKing != null && vultureA != null && vultureB != null)
            {
                vultureOverrideMask = overridevmask.Value;
                vultureMaskCanBeSwitched = vultureOverrideMask;
                vultureMaskColorSeed = vultureSeed.Value;
                vultureMaskColorA = vultureA.Value;
                vultureMaskColorB = vultureB.Value;
                vultureMaskKing = vultureKing.Value;
                vultureOverrideSprite = spriteOverride;
            }
            
            // These keys are taken out of the state's unrecognized save strings. The loop makes
            // four passes, each calling Remove once per key.
            for(int i = 0; i <= 3; i++)
            {
            state.unrecognizedSaveStrings.Remove("UsedToParasite");
            state.unrecognizedSaveStrings.Remove("AttackOnSight");
            state.unrecognizedSaveStrings.Remove("NativeRegion");
            state.unrecognizedSaveStrings.Remove("OverrideMask");
            state.unrecognizedSaveStrings.Remove("MaskKing");
            state.unrecognizedSaveStrings.Remove("MaskColorA");
            state.unrecognizedSaveStrings.Remove("MaskColorB");
            state.unrecognizedSaveStrings.Remove("MaskColorSeed");
            state.unrecognizedSaveStrings.Remove("SpriteOverride");
            state.unrecognizedSaveStrings.Remove("AddSize");
            state.unrecognizedSaveStrings.Remove("GrowNextCycle");
            state.unrecognizedSaveStrings.Remove("Exposed");
            state.unrecognizedSaveStrings.Remove("SeenMasks");
            state.unrecognizedSaveStrings.Remove("MalnourishedTime");
            state.unrecognizedSaveStrings.Remove("Food");
            state.unrecognizedSaveStrings.Remove("FoodDecrement");
            state.unrecognizedSaveStrings.Remove("KnownParasiticCreatures");
            }
        }
        /// <summary>
        /// The story cycle of this moment is recorded, or 0 outside story mode, and a realized
        /// creature is stunned for 20 ticks.
        /// </summary>
        public void setController(Player player)
        {
            controller = player;
            controllerabstract = player.abstractCreature;
            if(Main.game != null && Main.game.IsStorySession)
            cyclesincecontrol = Main.game.GetStorySession.saveState.cycleNumber;
            else
            cyclesincecontrol = 0;
            if(creature.realizedCreature != null)
            creature.realizedCreature.stun = 20;
        }
        /// <summary>
        /// controller is null when the player is not realized. A revived creature keeps its earlier
        /// cycle, and no stun is applied.
        /// </summary>
        public void setController(AbstractCreature player)
        {
            controller = player.realizedCreature as Player;
            controllerabstract = player;
            if(!wasrevived)
            {
                if(Main.game != null && Main.game.IsStorySession)
                cyclesincecontrol = Main.game.GetStorySession.saveState.cycleNumber;
                else
                cyclesincecontrol = 0;
            }
        }
        /// <summary>
        /// This works only when this creature is a slugcat and the target has variables. A previous
        /// target is released first, so a slugcat steers one creature at a time. The target's
        /// controller is then set to this creature and it is marked controlled. Finally the first
        /// camera is told to change to the room it already shows.
        /// </summary>
        public void setControlled(AbstractCreature ctrlcreature)
        {
            if (Extensions.vars(ctrlcreature) == null || this.creature.creatureTemplate.type != CreatureTemplate.Type.Slugcat)
            {
                return;
            }
            if (this.controlling != null)
            {
                this.ctrledvars.clearController();
            }
            this.wascontrolled = true;
            Extensions.vars(ctrlcreature).setController(this.creature);
            this.controlling = ctrlcreature;
            ctrlcreature.controlled = true;
            if(Main.game == null) return;

            Main.game.cameras[0].ChangeRoom(Main.game.cameras[0].room, 0);
        }
        /// <summary>
        /// The position caches are emptied so a later controller does not start from stale
        /// positions.
        /// </summary>
        public void clearController()
        {
            creature.controlled = false;
            controller = null;
            controllerabstract = null;
            if(positionsInBoundaries != null)
            for(int i = 0; i < positionsInBoundaries.Length; i++)
            {
                positionsInBoundaries[i] = null;
            }
            if(chunkConnectionsLastPosWVisual != null)
            for(int i = 0; i < chunkConnectionsLastPosWVisual.GetLength(0); i++)
            {
                    chunkConnectionsLastPosWVisual[i, 0] = null;
                    chunkConnectionsLastPosWVisual[i, 1] = null;
                    chunkConnectionsLastPosWVisual[i, 2] = null;
            }
        }
        /// <summary>
        /// Only this side's link is dropped; the old target's controller is left as it is.
        /// </summary>
        public void clearControlled()
        {
            this.controlling = null;
        }
        public void setControlled(Creature ctrlcreature)
        {
            this.setControlled(ctrlcreature.abstractCreature);
        }
        public bool isAttackedBy(AbstractCreature creature)
        {
            // Matching is by reference, and setAttackedBy never adds the same creature twice.
            return this.attackedBy.Contains(creature);
        }
        public bool isAttackedBy(Creature creature)
        {
            // A null creature, or one with no abstract creature, counts as not attacking.
            if (creature == null || creature.abstractCreature == null)
            {
                return false;
            }
            return this.isAttackedBy(creature.abstractCreature);
        }
        public void setAttackedBy(Creature creature)
        {
            if (creature == null)
            {
                return;
            }
            this.setAttackedBy(creature.abstractCreature);
        }
        public void setAttackedBy(AbstractCreature creature)
        {
            if (!this.attackedBy.Contains(creature))
            {
                this.attackedBy.Add(creature);
            }
        }
        /// <summary>
        /// Matching uses only the ID number, so persistent and non-persistent entries count the
        /// same. The list is scanned in order.
        /// </summary>
        public bool wantsToAttack(AbstractCreature creature)
        {
            foreach (AttackThisCreature attk in attackOnSight)
            {
                if (attk.id == creature.ID.number)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Subtracting lowers the counter by 2 with no floor. Adding first raises a negative value
        /// to 0 and then adds 1, so one add from -10 gives 1. From zero, 375 adds set
        /// usedToParasite, and nothing here clears it.
        /// </summary>
        public void usedToParasiteTick(bool subtract)
        {
            if(subtract)
            {
                usedToParasiteCounter -= 2;
            }
            else
            {
                if(usedToParasiteCounter < 0) //prevent sudden counter reset when counter is negative
                usedToParasiteCounter = 0;

                usedToParasiteCounter += 1;

                if(usedToParasiteCounter >= 375)
                {
                    usedToParasite = true;
                }
            }
        }
        public bool wantsToAttack(Creature creature)
        {
            return this.wantsToAttack(creature.abstractCreature);
        }
        /// <summary>
        /// An ID already in the list is not added again, and the existing entry keeps its own
        /// persist value.
        /// </summary>
        public void setWantsToAttack(AbstractCreature creature, bool persist)
        {
            if(this.wantsToAttack(creature)) {} else
            this.attackOnSight.Add(new AttackThisCreature(creature.ID.number, persist));
        }
        public void setWantsToAttack(Creature creature, bool persist)
        {
            if(this.wantsToAttack(creature)) {} else
            this.attackOnSight.Add(new AttackThisCreature(creature.abstractCreature.ID.number, persist));
        }
        /// <summary>
        /// For a null mask, a non-vulture or a Miros vulture, only the sprite override is cleared;
        /// the other mask fields keep their values. Otherwise king, seed and colors come from the
        /// mask and its graphics. A mask whose color seed equals this vulture's own random seed
        /// counts as its own removed mask, and ToString then leaves out the override. Graphics that
        /// already exist are updated at once, including fallOffVultureMode, which is not stored
        /// anywhere else.
        /// </summary>
        public void VultureSetMask(VultureMask mask)
        {
            if (mask == null || !this.creature.creatureTemplate.IsVulture || this.creature.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.MirosVulture) //if miros vulture we are resigned to rainworld mask mechanics
            {
                this.vultureOverrideSprite = "";
                return;
            }

            this.vultureOverrideSprite = mask.AbstrMsk.spriteOverride;
            this.vultureUsedRemovedMask = mask.AbstrMsk.colorSeed == this.creature.ID.RandomSeed;
            this.vultureOverrideMask = true;
            this.vultureMaskKing = mask.King;
            this.vultureMaskColorSeed = mask.AbstrMsk.colorSeed;
            this.vultureMaskColorA = new HSLColor?(mask.maskGfx.ColorA);
            this.vultureMaskColorB = new HSLColor?(mask.maskGfx.ColorB);
            if (this.maskGfx != null)
            {
                this.maskGfx.maskType = this.vultureMaskKing ? VultureMask.MaskType.KING : VultureMask.MaskType.NORMAL;
                this.maskGfx.fallOffVultureMode = mask.fallOffVultureMode;
                this.maskGfx.GenerateColor(this.vultureMaskColorSeed);
                this.maskGfx.overrideSprite = this.vultureOverrideSprite;
            }
        }
    }
}
