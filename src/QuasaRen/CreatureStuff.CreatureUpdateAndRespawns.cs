/*
 * Hooks that run around the game's own per-tick creature updates and its world-loading respawn
 * checks. AirBreatherUpdate lets the original update run, then applies its own breathing, recovery
 * and drowning rules to the lungs value. TentaclePlantUpdate and the controlled-creature branch of
 * CreatureUpdate feed the controlling Player's input into the host before calling orig. That
 * branch also keeps the controlling Player out of every room and moves its position, camera, food,
 * karma display and sleep state along with the host. The two WorldLoader hooks scan
 * Main.creaturesToSpawn and stop a den from respawning creatures when a pending manual spawn
 * targets that same den.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using RWCustom;
using static QuasaRen.Extensions;
using System.Globalization;

namespace QuasaRen
{
    static partial class CreatureStuff
    {
        /// <summary>
        /// orig runs first, so the lungs value the base game left this tick is then changed again
        /// here; outside the dead early return, lungs stays between -1.5 and 1.35.
        /// </summary>
        public static void AirBreatherUpdate(On.AirBreatherCreature.orig_Update orig, AirBreatherCreature self, bool eu)
        {
            orig(self, eu);
            if (self.dead) return;
            // At exactly the 1.35 ceiling the creature neither recovers nor shows distress; it can
            // only start losing air with its head fully under. Example: lungCapacity 100 takes it
            // to 1.34, so the next tick uses the branches below.
            if (self.lungs == 1.35f)
            {
                if (self.room != null && self.room.water && self.getHead().submersion == 1)
                    self.lungs = Mathf.Max(0f, self.lungs - 1f / self.Template.lungCapacity);
                return;
            }
            // Head not fully submerged, or no water in the room: lungs refill by 1.25/lungCapacity
            // per tick. Example: with lungCapacity 500 that is +0.0025 a tick, so climbing from -1
            // back to 0.3 takes 520 ticks.
            if (self.room == null || !self.room.water || self.getHead().submersion < 1)
            {
                self.lungs = Mathf.Clamp(self.lungs + 1.25f / self.Template.lungCapacity, -1.5f, 1.35f);
                // While still short of breath after surfacing, chunks get random shoves that grow
                // as lungs fall from 0.3 toward -0.65. The head is shaken harder: 0.12 instead of
                // 0.075 times the chunk radius.
                if (self.lungs < 0.3f)
                {
                    for (int i = 0; i < self.bodyChunks.Length; i++)
                        self.bodyChunks[i].vel += Custom.RNV() * self.bodyChunks[i].rad * ((self.bodyChunks[i] == self.getHead()) ? 0.12f : 0.075f) * Mathf.InverseLerp(0.3f, -0.65f, self.lungs);
                    // Stun chance is InverseLerp(0.2, -1, lungs) * 0.65. At lungs -0.4 that is 0.5
                    // * 0.65 = 0.325. The length is Range(0, 5), so 0 to 4 ticks, because
                    // (0.15+0.4)/1*10 = 5.5 truncates to 5 and the integer Range excludes its
                    // maximum.
                    if (UnityEngine.Random.value < Mathf.InverseLerp(0.2f, -1f, self.lungs) * 0.65f)
                        self.Stun(UnityEngine.Random.Range(0, (int)(Mathf.InverseLerp(0.15f, -0.85f, self.lungs) * 10f)));
                    if (self.graphicsModule != null)
                    {
                        // Only lizards get the visible cue. Dominance display and jaw opening
                        // scale with how far the lungs have dropped below 0.2 and 0.3.
                        if (self is Lizard)
                        {
                            (self.graphicsModule as LizardGraphics).showDominance = Mathf.InverseLerp(0.2f, -0.8f, self.lungs);
                            (self as Lizard).JawOpen += 0.2f * Mathf.InverseLerp(0.3f, -1f, self.lungs);
                        }
                    }
                }
                // Ends the surfaced path, so the underwater drain below never runs in the same
                // tick as a refill.
                return;
            }
            // Fully submerged, lungs drain by 1/lungCapacity per tick down to the -1.5 floor. That
            // is slower than the 1.25/lungCapacity refill on the surface.
            self.lungs = Mathf.Max(-1.5f, self.lungs - 1f / self.Template.lungCapacity);
            if (self.graphicsModule != null)
            {
                if (self is Lizard)
                    (self.graphicsModule as LizardGraphics).showDominance = Mathf.InverseLerp(0.2f, -0.8f, self.lungs);
            }
            // Below 0.3 underwater, the bubble chance follows a sine over InverseLerp(0.3, -0.75).
            // At lungs -0.225 the input is 0.5 and sin(π/2) = 1, giving the 35% peak, and the
            // chance fades toward both ends.
            if (self.lungs < 0.3f)
            {
                if (UnityEngine.Random.value < Mathf.Sin(Mathf.InverseLerp(0.3f, -0.75f, self.lungs) * Mathf.PI) * 0.35f)
                    self.room.AddObject(new Bubble(self.getHead().pos, Custom.RNV() * UnityEngine.Random.value * 6f, false, false));
                // Two velocity terms are added. One is random jitter shaped by a sine over 0 to
                // -0.65. The other is a push at an angle within 30 degrees either side of zero,
                // strongest at lungs -0.5 (sin² over 0 to -1). The main body chunk gets 0.4 of
                // that push, the others 0.2.
                for (int i = 0; i < self.bodyChunks.Length; i++)
                    self.bodyChunks[i].vel += Custom.RNV() * self.bodyChunks[i].rad * 0.135f * UnityEngine.Random.value * Mathf.Sin(Mathf.InverseLerp(0f, -0.65f, self.lungs) * Mathf.PI) * 0.25f + Custom.DegToVec(Mathf.Lerp(-30f, 30f, UnityEngine.Random.value)) * UnityEngine.Random.value * ((i == self.mainBodyChunkIndex) ? 0.4f : 0.2f) * Mathf.Pow(Mathf.Sin(Mathf.InverseLerp(0f, -1f, self.lungs) * Mathf.PI), 2f);
                // Stuns start only at or below zero. The chance rises linearly to certainty at
                // -1.4, and the length is up to InverseLerp(0, -0.9) * 20 ticks.
                if (self.lungs <= 0f && UnityEngine.Random.value < Mathf.InverseLerp(0f, -1.4f, self.lungs))
                    self.Stun(UnityEngine.Random.Range(0, (int)(Mathf.InverseLerp(0f, -0.9f, self.lungs) * 20f)));
                // Escalation past the random stuns: below -1 the stun is set to 10 every tick, and
                // below -1.15 the creature dies. Later ticks then leave at the dead check.
                if (self.lungs < -1f) self.stun = 10;
                if (self.lungs < -1.15f)
                    self.Die();
            }
        }

        /// <summary>
        /// Reads the controller input before the plant's own update. When jump is held, the plant
        /// keeps the retraction set here and drops whatever orig did to extended.
        /// </summary>
        public static void TentaclePlantUpdate(On.TentaclePlant.orig_Update orig, TentaclePlant self, bool eu)
        {
            // Set only while jump is held this tick. It tells the code after orig to put back the
            // extension computed here.
            bool retractOverride = false;
            if (self.isParasiteControlled() && self.Consious
                && self.inputWithDiagonals != null)
            {
                // Clearing the current prey every tick keeps the plant's AI from choosing its own
                // target. The attack direction is taken from the direction of the stick input
                // instead.
                self.AI.preyTracker.currentPrey = null;
                self.attackDir = Custom.DirVec(self.mainBodyChunk.pos, self.mainBodyChunk.pos + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 40f);
                if (self.vars().controller.input[0].pckp
                && self.grasps[0] == null)
                {
                    // Holding pickup with nothing grabbed builds attack by 0.0151 per tick,
                    // starting from a 0.5 floor, so reaching 1 takes about 34 ticks. Above 1 it
                    // first loses 0.0952, a net drop of about 0.08. Example: 1.003 becomes 0.923,
                    // so attack hovers around 1.
                    if (self.attack > 1f)
                        self.attack -= 0.095238104f;
                    self.attack += 0.015111111f;
                    if (self.attack < 0.5f) self.attack = 0.5f;
                }
                else
                {
                    // Without pickup held, or with something already grabbed, attack decays by
                    // 1/180 per tick toward zero. From 1 that takes 180 ticks.
                    self.attack = Mathf.Max(0f, self.attack - 0.0055555557f);
                }
                if (!self.vars().controller.input[0].pckp
                && self.grasps[0] != null)
                {
                    // Letting go of pickup while holding prey drops every grasp.
                    self.LoseAllGrasps();
                }
                if (self.vars().controller.input[0].jmp)
                {
                    retractOverride = true;
                    // Jump retracts the plant by 1/60 per tick, so a full retraction from 1 takes
                    // 60 ticks. At zero the plant starts entering the shortcut at its shortCutPos.
                    self.extended = Mathf.Max(0f, self.extended - 0.016666668f);
                    if (self.extended == 0f)
                    {
                        self.enteringShortCut = self.shortCutPos;
                    }
                }
            }
            // Captured after the input changes above, so the value restored after orig is the one
            // this hook set, not the one from the previous tick.
            float cacheExtended = self.extended;
            orig(self, eu);
            if (retractOverride)
            {
                self.extended = cacheExtended;
            }
        }
        /// <summary>
        /// Runs for every creature each tick. The long branch applies only to parasite-controlled
        /// hosts and their controlling Player. Then orig runs, followed by the ParasiteVariables
        /// update, and pacifying grasps switched off here are switched back on.
        /// </summary>
        public static void CreatureUpdate(On.Creature.orig_Update orig, Creature self, bool eu)
        {
            Main.ParasiteVariables vars = self.vars();
            // Reset at the start of each tick, before orig and vars.Update can set it again.
            vars.ateFood = false;
            // A controlled creature, or a parasite player, that ends up outside the room in a room
            // without a bottomless pit is spat back out of its previous shortcut. The rest of this
            // tick, orig included, is skipped.
            if ((vars != null || (self is Player && (self as Player).isParasite())) && self.isOutOfRoom())
            {
                if (!self.room.HasBottomlessPit())
                {
                    if (RainWorld.ShowLogs) Main.CustomLog(self.abstractCreature + " Controlled Creature Fell out pitless room!");
                    self.SpitOutOfPreviousShortcut();
                    return;
                }
            }
            // Read once per tick; it decides only whether the host may bleed below.
            bool lockcreatures = Main.hasCreatureLock();
            // Filled further down with the host's pacifying grasps and used after orig to set them
            // pacifying again; it stays empty for uncontrolled creatures.
            List<Creature.Grasp> pacifyingGrasps = new List<Creature.Grasp>();

            if (self.abstractCreature != null && self.isParasiteControlled())
            {
                // Deafens the host for 50 unless the nodeaf config is set. Vultures, leviathans,
                // miros birds and needle worms are exempt, as is any host whose real AI already
                // has a noise tracker.
                if (!Main.config.nodeaf.Value 
                    && !(self is Vulture or BigEel or MirosBird or NeedleWorm) 
                    && self.abstractCreature.abstractAI != null 
                    && self.abstractCreature.abstractAI.RealAI != null 
                    && self.abstractCreature.abstractAI.RealAI.noiseTracker == null)
                {
                    self.Deafen(50);
                }
                // Order matters: the controller's input is read first, then copied into the host,
                // then the passage tracker room is set. Later code reads the host's
                // inputWithDiagonals.
                self.vars().controller.updateInput(self);
                ControlInputUpdate(self);
                setPassageTrackerRoom(self);
                
                if (self.vars().controller != null)
                {
                    // The controlling Player c is taken out of any room every tick: removed from
                    // its room, its sprites cleaned and its abstract entity removed from the
                    // abstract room. Nothing of it is drawn or simulated there.
                    Player c = self.vars().controller;
                    if (c.room != null) {
                        AbstractRoom abstractRoom = c.room.abstractRoom;
                        c.RemoveFromRoom();
                        if (c.graphicsModule != null) {
                            foreach (RoomCamera.SpriteLeaser sl in c.graphicsModule.GetSpriteLeasers()) sl.CleanSpritesAndRemove();
                        }
                        abstractRoom.RemoveEntity(c.abstractCreature);
                    }

                    // Map discovery runs only on ticks where the host changes coordinate. The
                    // first such tick with shortcuts ready builds the list of room-exit tile
                    // centres, and later ticks work through it.
                    if (Main.CreatureMapDiscoveryActive(self) && self.coord != self.lastCoord)
                    {
                        if (c.exitsToBeDiscovered == null)
                        {
                            if (self.room != null && self.room.shortCutsReady)
                            {
                                c.exitsToBeDiscovered = new List<UnityEngine.Vector2>();
                                for (int i = 0; i < self.room.shortcuts.Length; i++)
                                {
                                    if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.RoomExit)
                                    {
                                        c.exitsToBeDiscovered.Add(self.room.MiddleOfTile(self.room.shortcuts[i].StartTile));
                                    }
                                }
                            }
                        }
                        else if (c.exitsToBeDiscovered.Count > 0 && self.room.game.cameras[0].hud != null && self.room.game.cameras[0].hud.map != null && !self.room.CompleteDarkness(self.firstChunk.pos, 0f, 0.95f, false))
                        {
                            // Picks a random remaining exit on screen and steps toward it 50 units
                            // at a time, up to 20 steps, revealing a small map patch per step.
                            // Example: an exit 120 away reveals at 120 and 70, then at 20 marks
                            // the exit found and removes it. Exits more than about 1000 away stay
                            // listed.
                            int exitIndex = UnityEngine.Random.Range(0, c.exitsToBeDiscovered.Count);
                            if (self.room.ViewedByAnyCamera(c.exitsToBeDiscovered[exitIndex], -10f))
                            {
                                Vector2 walkPos = self.firstChunk.pos;
                                for (int step = 0; step < 20; step++)
                                {
                                    if (Custom.DistLess(walkPos, c.exitsToBeDiscovered[exitIndex], 50f))
                                    {
                                        self.room.game.cameras[0].hud.map.ExternalExitDiscover((walkPos + c.exitsToBeDiscovered[exitIndex]) / 2f, self.room.abstractRoom.index);
                                        self.room.game.cameras[0].hud.map.ExternalOnePixelDiscover(c.exitsToBeDiscovered[exitIndex], self.room.abstractRoom.index);
                                        c.exitsToBeDiscovered.RemoveAt(exitIndex);
                                        break;
                                    }
                                    else
                                    {
                                        self.room.game.cameras[0].hud.map.ExternalSmallDiscover(walkPos, self.room.abstractRoom.index);
                                        walkPos += Custom.DirVec(walkPos, c.exitsToBeDiscovered[exitIndex]) * 50f;
                                    }
                                }
                            }
                        }
                    }

                    // Hosts at or below 0.75 health bleed unless creatures are locked. bleedMod is
                    // health*50 truncated: 0.5 gives every 25th tick in the room, 0.1 every 5th,
                    // and 0.02 or less every tick, each time at 90% chance.
                    if (self.State is HealthState && (self.State as HealthState)!.health <= 0.75f)
                    {
                        if (!lockcreatures)
                        {
                            HealthState health = self.State as HealthState;
                            int bleedMod = (int)(health.health * 50f);
                            if (UnityEngine.Random.value < 0.9f && (bleedMod <= 1 || vars.timeinroom % bleedMod == 0))
                            {
                                // The loop bound is redrawn each pass, so there is always one drop
                                // and a second one half the time.
                                for (int i = 0; i < UnityEngine.Random.Range(1, 3); i++)
                                {
                                    // With the blood mod present its own Bleed is used. Otherwise
                                    // a liquid drip in the host's shortcut colour starts somewhere
                                    // between a random chunk and its rotation chunk. Both paths
                                    // then call ParasiticBleed per drop.
                                    if (Main.bloodMod)
                                    {
                                        Main.Bleed(self.room, self, Custom.RNV() * Mathf.Lerp(4f, 16f, UnityEngine.Random.value));
                                    }
                                    else
                                    {
                                        BodyChunk bodyChunk = self.RandomChunk;
                                        self.room.AddObject(new EggBugEgg.LiquidDrip(bodyChunk.rotationChunk != null ? Vector2.Lerp(bodyChunk.rotationChunk.pos, bodyChunk.pos, UnityEngine.Random.value) : bodyChunk.pos, Custom.RNV() * Mathf.Lerp(4f, 16f, UnityEngine.Random.value), self.ShortCutColor()));
                                    }
                                    vars.ParasiticBleed(self, self.room);
                                }
                            }
                        }
                    }

                    // Copies the host's abstract position and world onto the controller, so
                    // anything that checks the player's abstract location sees the host's.
                    c.abstractCreature.pos = self.abstractCreature.pos;
                    c.abstractCreature.pos.room = self.abstractCreature.pos.room;
                    c.abstractCreature.world = self.abstractCreature.world;
                    // Any exception from the mushroom and adrenaline handling is caught and
                    // dropped, so the rest of the tick still runs.
                    try
                    {
                        // The mushroom counter only counts down outside shortcuts. The effect
                        // eases toward 1 and in co-op is raised on every realized living player to
                        // at least this value. Once the counter is spent, it eases back to 0 more
                        // slowly.
                        if (c.mushroomCounter > 0)
                        {
                            if (!c.inShortcut) c.mushroomCounter--;
                            c.mushroomEffect = Custom.LerpAndTick(c.mushroomEffect, 1f, 0.05f, 0.025f);
                            if (ModManager.CoopAvailable)
                            {
                                foreach (AbstractCreature abstractCreature in c.abstractCreature.world.game.AlivePlayers)
                                {
                                    if (abstractCreature.realizedCreature != null)
                                    {
                                        (abstractCreature.realizedCreature as Player).mushroomEffect =
                                            Mathf.Max(c.mushroomEffect,
                                            (abstractCreature.realizedCreature as Player).mushroomEffect);
                                    }
                                }
                            }
                        }
                        else
                        {
                            c.mushroomEffect = Custom.LerpAndTick(c.mushroomEffect, 0f, 0.025f, 0.0142857144f);
                        }
                        // The adrenaline effect is created in the host's room because c has no
                        // room. A reference slated for deletion is cleared, so a later tick with
                        // adrenaline creates a new one.
                        if (c.Adrenaline > 0f)
                        {
                            if (c.adrenalineEffect == null)
                            {
                                c.adrenalineEffect = new AdrenalineEffect(c);
                                self.room.AddObject(c.adrenalineEffect);
                            }
                            else if (c.adrenalineEffect!.slatedForDeletetion)
                            {
                                c.adrenalineEffect = null;
                            }
                        }
                    }
                    catch {
                    }
                    // Karma flower placement is tested on the host's chunk 1: alive, not grabbed,
                    // solid tile below, two free tiles above, not deep water, no worm grass, not a
                    // narrow AI tile and not a shelter. The grow position is shared with every
                    // dead realized player.
                    if (Main.game.IsStorySession)
                    {
                        if (c.PlaceKarmaFlower && !self.dead && self.grabbedBy.Count == 0 && self.IsTileSolid(1, 0, -1) && !self.room.GetTile(self.bodyChunks[1].pos).DeepWater && !self.IsTileSolid(1, 0, 0) && !self.IsTileSolid(1, 0, 1) && !self.room.GetTile(self.bodyChunks[1].pos).wormGrass && (!self.room.readyForAI || !self.room.aimap.getAItile(self.room.GetTilePosition(self.bodyChunks[1].pos)).narrowSpace) && !self.room.abstractRoom.shelter)
                        {
                            c.karmaFlowerGrowPos = new WorldCoordinate?(self.room.GetWorldCoordinate(self.bodyChunks[1].pos));
                            foreach (AbstractCreature abstractCreature2 in self.room.game.Players)
                            {
                                Creature realizedCreature = abstractCreature2.realizedCreature;
                                if (realizedCreature != null && realizedCreature.dead)
                                {
                                    (abstractCreature2.realizedCreature as Player).karmaFlowerGrowPos = c.karmaFlowerGrowPos;
                                }
                            }
                        }
                    }

                    RainWorldGame game = Main.game;
                    if (self is Scavenger)
                    {
                        // A scavenger host shows karma plus extra karma, clamped 0 to 9, with the
                        // cap raised to at least that value. Example: karma 4, extra 2, cap 5
                        // gives 6/6. The sprite is only redrawn on a change, and the meter is then
                        // kept visible for 40 ticks.
                        if (game.IsStorySession && game.cameras[0].hud.karmaMeter != null)
                        {
                            game.cameras[0].hud.karmaMeter.ClearScavengerFlash();
                            int karma = Mathf.Clamp(Main.game.GetStorySession.saveState.deathPersistentSaveData.karma + Main.getExtraKarma(), 0, 9);
                            IntVector2 newkarmameter = new IntVector2(karma, Mathf.Max(c.KarmaCap, karma));
                            if (newkarmameter != game.cameras[0].hud.karmaMeter.displayKarma)
                            {
                                game.cameras[0].hud.karmaMeter.displayKarma = new IntVector2(karma, Mathf.Max(c.KarmaCap, karma));
                                game.cameras[0].hud.karmaMeter.karmaSprite.element = Futile.atlasManager.GetElementWithName(HUD.KarmaMeter.KarmaSymbolSprite(true, game.cameras[0].hud.karmaMeter.displayKarma));
                                game.cameras[0].hud.karmaMeter.forceVisibleCounter = 40;
                            }
                        }
                        // A conscious scavenger host passes through floors while in a narrow AI
                        // tile or pressing down, and stops otherwise.
                        if ((self.room.aimap.getAItile(self.mainBodyChunk.pos).narrowSpace || self.inputWithDiagonals.Value.y < 0) && self.Consious)
                        {
                            self.GoThroughFloors = true;
                        }
                        else
                        {
                            self.GoThroughFloors = false;
                        }
                    }


                    if (ModManager.CoopAvailable)
                    {
                        CreatureJollyInputUpdate(c, self);

                        // In co-op, every controller except player number 0 copies player 0's
                        // stomach, clamped to its own maximum, along with its quarter points.
                        if (c.playerState.playerNumber != 0)
                        {
                            PlayerState playerState = (PlayerState)Main.game.Players[0].state;
                            c.playerState.foodInStomach = Mathf.Max(Mathf.Min(playerState.foodInStomach, c.MaxFoodInStomach), 0);
                            c.playerState.quarterFoodPoints = playerState.quarterFoodPoints;
                        }
                    }
                    if (self.inputWithDiagonals != null) c.mapInput = self.inputWithDiagonals.Value;

                    // Hypothermia on the controller is zeroed every tick, since its body only
                    // follows the host.
                    c.Hypothermia = 0f;

                    // Anchor point for the controller's body: a centipede's head, the main chunk
                    // for tentacle plants and pole mimics, and the vision point for anything else.
                    var pos = self is Centipede
                        ? (self as Centipede).HeadChunk.pos
                        : (self.VisionPoint);
                    if (self is TentaclePlant or PoleMimic) pos = self.mainBodyChunk.pos;
                    if (c.bodyChunks != null)
                    {
                        // Every controller chunk is moved to the anchor with its position history
                        // shifted, so lastPos and lastLastPos keep tracking. Each takes the host's
                        // main chunk velocity, and chunk 1 is then placed on a random host chunk.
                        for (int i = 0; i < c.bodyChunks.Length; i++)
                        {
                            BodyChunk bodyChunk = c.bodyChunks[i];
                            bodyChunk.lastLastPos = bodyChunk.lastPos;
                            bodyChunk.lastPos = bodyChunk.pos;
                            bodyChunk.pos = pos;
                            bodyChunk.vel = self.mainBodyChunk.vel;
                            bodyChunk.setPos = null;
                        }
                        c.bodyChunks[1].pos = self.RandomChunk.pos;
                    }
                    // Cameras still following the controller switch to the host.
                    for (int j = 0; j < Main.game.cameras.Length; j++)
                    {
                        if (Main.game.cameras[j].followAbstractCreature == c.abstractCreature)
                        {
                            Main.game.cameras[j].followAbstractCreature = self.abstractCreature;
                        }
                    }

                    // Food transfer in a den: map held with throw or jump, without pickup. The
                    // food meter shows its refuse animation while this goes on.
                    if ((self.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom) && (c.input[0].thrw || c.input[0].jmp) && c.input[0].mp && !c.input[0].pckp)
                    {
                        c.abstractCreature.world.game.cameras[0].hud.foodMeter.visibleCounter = 80;
                        c.abstractCreature.world.game.cameras[0].hud.foodMeter.RefuseFood();
                        // takefood grows by a rate that itself grows 0.00075 per tick. Starting
                        // from zero, the sum 0.00075·n(n−1)/2 reaches 1 after about 52 ticks. The
                        // rate keeps climbing, so later transfers come faster.
                        vars.takefood += vars.takefoodrate;
                        vars.takefoodrate += Mathf.Min(0.00075f, 35f / 1000f);
                        // At 1 a pip moves. Throw, which wins if both are held, moves one from the
                        // creature's own food into c's stomach. Jump moves one back. takefood
                        // returns to 0 whether or not a pip moved.
                        if (vars.takefood >= 1f)
                        {
                            if (c.input[0].thrw &&
                                c.FoodInStomach < c.MaxFoodInStomach
                                && vars.food > 0)
                            {
                                c.playerState.foodInStomach++;
                                vars.food--;
                                // Filling the host's stomach resets its quarter points. The branch below
                                // does the same for the creature's own food.
                                if (!(c.FoodInStomach < c.MaxFoodInStomach)) c.playerState.quarterFoodPoints = 0;
                            }
                            else if (c.input[0].jmp &&
                                vars.food < vars.maxFood
                                && c.FoodInStomach > 0)
                            {
                                vars.food++;
                                c.playerState.foodInStomach--;
                                if (!(vars.food < vars.maxFood)) vars.quarterfood = 0;
                            }
                            vars.takefood = 0;
                        }
                        if (self.myFoodMeter() != null)
                        {
                            self.myFoodMeter()!.visibleCounter = 80;
                        }
                    }
                    else
                    {
                        // Leaving the den or releasing the buttons also resets the rate, so the
                        // acceleration starts over next time.
                        vars.takefood = 0f;
                        vars.takefoodrate = 0f;
                    }
                    // Sleep readiness is only raised here. Once it is set, the else branch below
                    // takes over.
                    if (!c.ReadyForWinJolly && !c.ReadyForStarveJolly)
                    {
                        // In a den, both force-sleep counters are cleared each tick and then set
                        // to the map-hold time for whichever side is below its hibernation food.
                        if (self.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom)
                        {
                            c.forceSleepCounter = 0;
                            vars.forceSleepCounter = 0;
                            if (vars.mpheld != 0)
                            {
                                c.abstractCreature.world.game.cameras[0].hud.foodMeter.visibleCounter = 80;
                                if (self.myFoodMeter() != null)
                                {
                                    self.myFoodMeter()!.visibleCounter = 80;
                                }
                            }

                            // Neither side malnourished: both fed, map held over 65 ticks makes c
                            // ready. Otherwise holding map risks a stun with chance mpheld/260 per
                            // tick, 50% at 130, and holding past 260 makes c ready anyway.
                            if (!c.Malnourished && !c.vars().ctrledvars.Malnourished)
                            {
                                if (c.FoodInStomach < c.slugcatStats.foodToHibernate)
                                {
                                    c.forceSleepCounter = vars.mpheld;
                                }
                                if (c.vars().ctrledvars.food < c.vars().ctrledvars.foodToHibernate)
                                {
                                    vars.forceSleepCounter = vars.mpheld;
                                }
                                if (c.FoodInStomach >= c.slugcatStats.foodToHibernate
                                && !(c.vars().ctrledvars.food < c.vars().ctrledvars.foodToHibernate))
                                {
                                    if (vars.mpheld > 65)
                                    {
                                        c.ReadyForWinJolly = true;
                                        c.ReadyForStarveJolly = true;
                                    }
                                }
                                else
                                {
                                    if (vars.mpheld != 0 && UnityEngine.Random.value < vars.mpheld / 260f)
                                    {
                                        self.stun = Mathf.Max(self.stun, 11);
                                    }
                                    if (vars.mpheld > 260)
                                    {
                                        c.ReadyForWinJolly = true;
                                        c.ReadyForStarveJolly = true;
                                    }
                                }
                            }
                            else
                            {
                                // If either side is malnourished, that side must reach its maximum
                                // food instead of its hibernation food, and only the over-65-ticks
                                // path sets readiness.
                                if (c.FoodInStomach >= (c.Malnourished ? c.slugcatStats.maxFood : c.slugcatStats.foodToHibernate)
                                   && !(c.vars().ctrledvars.food < (c.vars().ctrledvars.Malnourished ? c.vars().ctrledvars.maxFood : c.vars().ctrledvars.foodToHibernate)))
                                {
                                    if (vars.mpheld > 65)
                                    {
                                        c.ReadyForWinJolly = true;
                                        c.ReadyForStarveJolly = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            c.forceSleepCounter = 0;
                            vars.forceSleepCounter = 0;
                        }
                    }
                    else
                    {
                        // While ready, the host is kept stunned for at least 20. The win fires
                        // only with no process pending, all controlled creatures in dens and no
                        // co-op game over. The starved flag passed to Win is whether c is below
                        // hibernation food.
                        self.stun = Mathf.Max(self.stun, 20);
                        if (game.manager.upcomingProcess == null && Main.AllPlyCreaturesInDen() && (!ModManager.CoopAvailable || !game.JollyGameOverEvaluator(null)))
                        {
                            game.Win(c.FoodInStomach < c.slugcatStats.foodToHibernate, false);
                            Main.setTutorial(Main.ParasiteCreatureDens, true);
                        }
                        // Readiness is dropped again when map is released early, below 65 ticks,
                        // starving or fed. This does not happen while the shelter door is closing.
                        if ((
                            ((c.FoodInStomach < c.slugcatStats.foodToHibernate
                            || c.vars().ctrledvars.food < c.vars().ctrledvars.foodToHibernate)
                            && vars.mpheld <= 65)
                            || (!(c.FoodInStomach < c.slugcatStats.foodToHibernate)
                             && !(c.vars().ctrledvars.food < c.vars().ctrledvars.foodToHibernate)
                             && vars.mpheld <= 65)) && !Main.shelterdoorclosing)
                        {
                            // The two food alternatives together cover every case, so in effect
                            // only mpheld at or below 65 and the shelter door state decide this.
                            c.ReadyForWinJolly = false;
                            c.ReadyForStarveJolly = false;
                        }
                    }
                }
                // A camera following the host but in a different room is moved to the host's room
                // at camera position 0. The follow target is set again after the move.
                var camera = Main.GetMyCameraOrUnused(self.abstractCreature);
                if (self.room != null && camera != null && camera.followAbstractCreature == self.abstractCreature && camera.room != self.room)
                {
                    var ac = self.abstractCreature;
                    camera.MoveCamera(self.room, 0);
                    camera.followAbstractCreature = ac;
                }
                // A drop bug host drops everything on the tick throw is first pressed. Each held
                // item is reported as put on the ground by the controller and passed to
                // ParasiticDroppedItem before all grasps are released.
                if (self is DropBug && self.inputWithoutDiagonals != null && self.lastInputWithoutDiagonals != null && self.grasps.ItemCount() > 0 && self.inputWithoutDiagonals.Value.thrw && !self.lastInputWithoutDiagonals.Value.thrw)
                {
                    for (int i = 0; i < self.grasps.Length; i++)
                    {
                        if (self.grasps[i] != null && self.grasps[i].grabbed != null)
                        {
                            self.room.socialEventRecognizer.CreaturePutItemOnGround(self.grasps[i].grabbed, self.vars().controller);
                            vars.ParasiticDroppedItem(self, self.room, self.grasps[i].grabbed);
                        }
                    }
                    self.LoseAllGrasps();
                }

                foreach (Creature.Grasp grasp in self.grabbedBy)
                {
                    if (grasp != null && grasp.pacifying) pacifyingGrasps.Add(grasp);
                }
                // A grabbed centipede host has pacifying grasps switched off for up to 120 ticks.
                // The timer resets only once no pacifying grasp remains, so after 120 the grasps
                // stay pacifying.
                if (self is Centipede
                    && pacifyingGrasps.Count != 0 && vars.pacifyingGraspTimer < 120)
                {
                    foreach (var grasp in pacifyingGrasps) grasp.pacifying = false;
                    vars.pacifyingGraspTimer++;
                }
                else if (vars.pacifyingGraspTimer != 0 && pacifyingGrasps.Count == 0)
                {
                    vars.pacifyingGraspTimer = 0;
                }
                if (self is Vulture)
                {
                    vars.NeckSnapUpdate(self, eu);
                }

                // A spider in a centipede chain hands control to the chain's first spider. The
                // controller is cleared here and the camera retargeted to the new host.
                if (self is Spider && (self as Spider)!.centipede != null && (self as Spider)!.centipede.body.Count != 0 && (self as Spider)!.centipede.FirstSpider != null)
                {
                    if ((self as Spider)!.centipede.FirstSpider != (self as Spider))
                    {
                        RoomCamera roomCamera = Main.GetMyCameraOrUnused(self.abstractCreature);
                        vars.ctrlervars.setControlled((self as Spider)!.centipede.FirstSpider.abstractCreature);
                        vars.clearController();
                        if (roomCamera != null)
                        {
                            roomCamera.followAbstractCreature = (self as Spider)!.centipede.FirstSpider.abstractCreature;
                        }
                    }
                }
            }
            // Cleared every tick for every creature, before orig runs.
            vars.accessOffscreenDen = false;
            // A living creature with hypothermia at 1 or more and stun above 50 has its death
            // chances zeroed before orig.
            if (self.Hypothermia >= 1f && self.stun > 50f && !self.dead) self.vars().deathchances = 0;
            orig(self, eu);
            vars.Update(self, eu);
            // Grasps switched off above are made pacifying again after orig and vars.Update. They
            // are off only while those two run.
            if (pacifyingGrasps.Count != 0)
            {
                foreach (var grasp in pacifyingGrasps) grasp.pacifying = true;
            }
        }
        /// <summary>
        /// Runs orig first so its count is known, then finds the first spawner with a matching ID.
        /// If a pending manual spawn sits at that spawner's den, the spawner is queued for respawn,
        /// a simple spawner's count is added to creatureStats at type index + 4, and 0 is returned.
        /// </summary>
        public static int HowManyOfThisCritterShouldRespawn(On.WorldLoader.orig_HowManyOfThisCritterShouldRespawn orig, WorldLoader self, int spawnerNumber, int max)
        {
            World.CreatureSpawner? spawner = null;
            var respawnCount = orig(self, spawnerNumber, max);
            foreach (World.CreatureSpawner creaturespawner in self.spawners)
            {
                if (creaturespawner.SpawnerID == spawnerNumber)
                {
                    {
                        spawner = creaturespawner;
                        break;
                    }
                }
            }
            if (spawner != null)
            {
                foreach (var creaturetospawn in Main.creaturesToSpawn)
                {
                    WorldCoordinate crittertospawnpos = creaturetospawn.startpos;
                    // The saved data is split on the <cA> marker. When the first field names a
                    // known creature type, the third field's dotted room and node replace
                    // startpos. An unknown type has Index -1 and keeps startpos.
                    string[] critterArray = Regex.Split(creaturetospawn.savedmaincreaturedata, "<cA>");
                    CreatureTemplate.Type critterType = new CreatureTemplate.Type(critterArray[0]);
                    if (critterType.Index != -1)
                    {
                        string[] pos = critterArray[2].Split('.');
                        int? nullableRoom = BackwardsCompatibilityRemix.ParseRoomIndex(pos[0]); //Updated to a dictionary based room index system to retain backwards compatibility for leftover unspawned creatures from morerooms remix
                        if (nullableRoom != null)
                        {
                            int roomnumber = nullableRoom.Value; //Kept as previous System to not break already existing saved creature spawns.
                            crittertospawnpos = new WorldCoordinate(roomnumber, -1, -1, int.Parse(pos[1], NumberStyles.Any, CultureInfo.InvariantCulture));
                        }
                    }
                    // A match needs both the den room and the den's abstract node. The first
                    // matching manual spawn ends the loop.
                    if (crittertospawnpos.room == spawner!.den.room && crittertospawnpos.abstractNode == spawner!.den.abstractNode)
                    {
                        Main.CustomLog("NOT RESPAWNING ENTITY! SIMPLE CRIT DEN IS BEING USED BY MANUAL SPAWN!");
                        (self.game.session as StoryGameSession)!.saveState.respawnCreatures.Add(spawnerNumber);
                        if (spawner is World.SimpleSpawner)
                        {
                            self.creatureStats[(spawner as World.SimpleSpawner)!.creatureType.Index + 4] += respawnCount;
                        }

                        return 0;
                    }
                }
            }
            return respawnCount;
        }

        /// <summary>
        /// Same den scan as the count hook. Here the spawner number is added only if absent, a
        /// lineage is given its chance to progress, and false is returned. orig is called only when
        /// no manual spawn matches.
        /// </summary>
        public static bool LineageShouldThisCritterRespawn(On.WorldLoader.orig_ShouldThisCritterRespawn orig, WorldLoader self, int spawnerNumber)
        {
            World.CreatureSpawner? spawner = null;
            foreach (World.CreatureSpawner creaturespawner in self.spawners)
            {
                if (creaturespawner.SpawnerID == spawnerNumber)
                {
                    {
                        spawner = creaturespawner;
                        break;
                    }
                }
            }
            if (spawner != null)
            {
                foreach (var creaturetospawn in Main.creaturesToSpawn)
                {
                    WorldCoordinate crittertospawnpos = creaturetospawn.startpos;
                    string[] critterArray = Regex.Split(creaturetospawn.savedmaincreaturedata, "<cA>");
                    CreatureTemplate.Type critterType = new CreatureTemplate.Type(critterArray[0]);
                    if (critterType.Index != -1)
                    {
                        string[] pos = critterArray[2].Split('.');
                        int? nullableRoom = BackwardsCompatibilityRemix.ParseRoomIndex(pos[0]); //Updated to a dictionary based room index system to retain backwards compatibility for leftover unspawned creatures from morerooms remix
                        if (nullableRoom != null)
                        {
                            int roomnumber = nullableRoom.Value; //Kept as previous System to not break already existing saved creature spawns.
                            crittertospawnpos = new WorldCoordinate(roomnumber, -1, -1, int.Parse(pos[1], NumberStyles.Any, CultureInfo.InvariantCulture));
                        }
                    }
                    // On a match, orig never runs for this spawner, so the game's own respawn
                    // decision is skipped entirely.
                    if (crittertospawnpos.room == spawner!.den.room && crittertospawnpos.abstractNode == spawner!.den.abstractNode)
                    {
                        Main.CustomLog("NOT RESPAWNING ENTITY! CRIT DEN IS BEING USED BY MANUAL SPAWN!");
                        if (!(self.game.session as StoryGameSession)!.saveState.respawnCreatures.Contains(spawnerNumber))
                            (self.game.session as StoryGameSession)!.saveState.respawnCreatures.Add(spawnerNumber);
                        if (spawner is World.Lineage lineage)
                        {
                            lineage.ChanceToProgress(self.world);
                        }

                        return false;
                    }
                }
            }
            return orig(self, spawnerNumber);
        }
    }

}
