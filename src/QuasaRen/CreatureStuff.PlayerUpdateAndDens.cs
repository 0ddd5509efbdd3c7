/*
 * Hook callbacks that wrap the game's original methods for players, creatures, save loading, dens,
 * graphics and shortcuts, changing their behaviour when a player is a parasite, is parasitizing,
 * or a creature is parasite-controlled. Per-object state is read and written through the vars()
 * extension, and shared state such as den lists, spawn queues and flags lives in static fields on
 * Main. Some hooks only work as pairs. HypothermiaMeterUpdate raises a flag that getHypothermia
 * reads during the meter's own update. IsEnteringDen stores a queued controller that IsExitingDen
 * applies when the creature leaves. OnLoadGame fills the spawn queue and den lists from save
 * entries and then strips those entries from the unrecognized save strings.
 */
using Mono.Cecil.Cil;
using MonoMod.Cil;
using RWCustom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace QuasaRen
{
    internal static partial class CreatureStuff
    {
        /// <summary>
        /// Player update: removes a parasitizing player from its room, lets controlled creatures hold slugpups,
        /// applies the creature lock and sets up the first cycles of the story.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The method's calling entity</param>
        /// <param name="eu">Even update flag passed on to the original method</param>
        public static void Player_Update(On.Player.orig_Update orig, Player self, bool eu)
        {
            // A parasitizing player that is still in a realized room skips the original update for
            // this frame. It is taken out of the room, its sprites are cleared and its abstract
            // creature is removed from the abstract room.
            if (self.room != null && Main.isParasitizing(self))
            {
                // The abstract room is captured before RemoveFromRoom, so the same abstract room
                // is used for RemoveEntity below.
                AbstractRoom room = self.room.abstractRoom;
                self.RemoveFromRoom();
                // Each sprite leaser of the graphics module is cleaned, so no sprites of the
                // removed player stay in the room.
                if (self.graphicsModule != null) foreach (RoomCamera.SpriteLeaser sLeaser in self.graphicsModule.GetSpriteLeasers())
                    {
                        sLeaser.CleanSpritesAndRemove();
                    }
                room.RemoveEntity(self.abstractCreature);
            }
            else
            {
                // A parasite player's danger-grasp timer is reset at the start of every update,
                // before the original runs.
                if (Main.isParasite(self)) { self.dangerGraspTime = 0; }
                // Set only when this hook installs a temporary danger grasp on a slugpup. The
                // grasp must be undone right after orig.
                bool pacifiedForUpdate = false;
                // For a slugpup NPC held by a parasite, the first live grasp whose grabber is
                // parasite-controlled is found.
                if (self.isSlugpup && self.AI != null && self.grabbedByParasite())
                {
                    Creature.Grasp parasiteGrasp = null;
                    foreach (Creature.Grasp grasp in self.grabbedBy)
                    {
                        if (grasp != null && !grasp.discontinued && Main.isParasiteControlled(grasp.grabber))
                        {
                            parasiteGrasp = grasp;
                            break;
                        }
                    }
                    // The temporary grasp is installed only if the pup is not yet used to this
                    // grabber and has no danger grasp of its own. It stays marked as pacifying for
                    // the orig call only. usedToParasiteTick gets whether the main chunk moved
                    // more than 0.65 since last frame: a move from (0,0) to (0.5,0.5) is about
                    // 0.71, so it passes true.
                    if (parasiteGrasp != null && !self.SlugNPCUsedtoParasite(parasiteGrasp.grabber) && self.dangerGrasp == null)
                    {
                        self.dangerGrasp = parasiteGrasp;
                        self.dangerGrasp.pacifying = true;
                        pacifiedForUpdate = true;
                        self.vars().usedToParasiteTick((self.mainBodyChunk.pos - self.mainBodyChunk.lastPos).magnitude > 0.65f);
                    }
                }
                orig(self, eu);
                // Undoes the temporary grasp and its timer after orig, so the pacifying grasp
                // never outlives this update.
                if (pacifiedForUpdate) { self.dangerGrasp.pacifying = false; self.dangerGrasp = null; self.dangerGraspTime = 0; }
                // Stores the player's latest abstract position every update, keyed by its abstract
                // creature.
                Main.plylastplacesinceoutofcreature[self.abstractCreature] = self.abstractCreature.pos;
                // Default host type for spawns below. It is a blue lizard with thefungus set,
                // otherwise a cyan lizard, and the creature lock replaces it.
                CreatureTemplate.Type hostType = Main.thefungus ? CreatureTemplate.Type.BlueLizard : CreatureTemplate.Type.CyanLizard;

                // Creature lock applies to a living parasite that is not parasitizing and not in
                // voidseamode. Once more than 40 ticks have passed in the room, the player is put
                // inside a freshly spawned host of the locked type.
                if (Main.isParasite(self) && Main.hasCreatureLock() && !Main.isParasitizing(self) && !self.dead && !self.vars().voidseamode)
                {
                    hostType = Main.getCreatureLock();
                    if (self.vars().timeinroom > 40)
                    {
                        // All body chunks collapse onto the main chunk, and lastPos is set equal
                        // to pos, so no motion is carried over.
                        foreach (BodyChunk k in self.bodyChunks)
                        {
                            k.pos = self.mainBodyChunk.pos;
                            k.lastPos = k.pos;
                        }


                        // The host spawns at tile (61,13) of the current room. Its ID number is
                        // the configured lock ID plus the player number, so lock ID 100 and player
                        // 1 give 101.
                        AbstractCreature abstractCreature = new AbstractCreature(self.room.world, StaticWorld.GetCreatureTemplate(hostType), null, self.room.GetWorldCoordinate(new IntVector2(61, 13)), new EntityID(-1, Main.config.creatureLockID.Value + self.playerState.playerNumber));
                        self.room.abstractRoom.AddEntity(abstractCreature);
                        abstractCreature.controlled = true;
                        // The abstract creature is marked controlled and linked to the player. A
                        // camera tied to the player is switched to follow the host.
                        self.vars().setControlled(abstractCreature);
                        RoomCamera c = Main.GetMyCameraOrUnused(self.abstractCreature);
                        if (c != null) { c.followAbstractCreature = abstractCreature; }
                        // The player's abstract room is read before RemoveFromRoom, so
                        // RemoveEntity still targets the room it was in.
                        AbstractRoom playerRoom = self.abstractCreature.Room;
                        self.RemoveFromRoom();
                        playerRoom.RemoveEntity(self.abstractCreature);
                        abstractCreature.RealizeInRoom();
                        // Resetting timeinroom keeps the lock spawn from repeating until another
                        // 40 ticks pass.
                        self.vars().timeinroom = 0;
                    }
                }
                // Story setup is wrapped so that any SystemException thrown during it is logged
                // instead of ending the update.
                try
                {
                    // Runs only for a non-NPC player in a room, in a story session whose story
                    // character is a parasite, and outside expedition mode.
                    if (Main.storysession && Main.isParasite(Main.game.StoryCharacter) && !self.isNPC && self.room != null)
                    {
                        if (!self.room.game.rainWorld.ExpeditionMode)
                        {
                            Main.showtutorials = true;
                            // Each abstract player runs this setup once. It is added to
                            // hasStartedFirstCycle after the cycle checks, whatever the cycle
                            // number is.
                            if (!Main.hasStartedFirstCycle.Contains(self.abstractCreature))
                            {
                                if (self.room.game.IsStorySession && Main.isParasite(self.room.game.StoryCharacter))
                                {
                                    // Cycle 0: a parasite player becomes a pup unless thefungus is
                                    // set and is moved to a fixed spot. It is then put inside a
                                    // controlled host of hostType, in the same steps as the
                                    // creature lock.
                                    if (Main.game.GetStorySession.saveState.cycleNumber == 0)
                                    {
                                        if (Main.isParasite(self))
                                        {
                                            if (!Main.thefungus) self.setPupStatus(true);
                                            foreach (BodyChunk k in self.bodyChunks)
                                            {
                                                k.pos = new Vector2(1394, 294);
                                                k.lastPos = k.pos;
                                            }


                                            AbstractCreature abstractCreature = new AbstractCreature(self.room.world, StaticWorld.GetCreatureTemplate(hostType), null, self.room.GetWorldCoordinate(new IntVector2(61, 13)), new EntityID(-1, Main.config.creatureLockID.Value + self.playerState.playerNumber));
                                            self.room.abstractRoom.AddEntity(abstractCreature);
                                            abstractCreature.controlled = true;
                                            self.vars().setControlled(abstractCreature);
                                            RoomCamera c = Main.GetMyCameraOrUnused(self.abstractCreature);
                                            if (c != null) { c.followAbstractCreature = abstractCreature; }
                                            AbstractRoom playerRoom = self.abstractCreature.Room;
                                            self.RemoveFromRoom();
                                            playerRoom.RemoveEntity(self.abstractCreature);
                                            abstractCreature.RealizeInRoom();
                                        }
                                        else
                                        {

                                            // In cycle 0, a player that is not a parasite is only
                                            // placed at a different fixed position.
                                            foreach (BodyChunk k in self.bodyChunks)
                                            {
                                                k.pos = new Vector2(1226, 273);
                                                k.lastPos = k.pos;
                                            }
                                        }
                                    }
                                    


                                    else if (Main.game.GetStorySession.saveState.cycleNumber == 1)
                                    {
                                        // Cycle 1: in room CL_S08, without thefungus, a parasite
                                        // player gets a dead cyan lizard placed at (404.5, 215).
                                        if (Main.isParasite(self) && self.room.abstractRoom.name == "CL_S08" && !Main.thefungus)
                                        {
                                            AbstractCreature abstractCreature = new AbstractCreature(self.room.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.CyanLizard), null, self.room.GetWorldCoordinate(new Vector2(404.5f, 215)), new EntityID(-1, -1205 + self.playerState.playerNumber));
                                            abstractCreature.state.alive = false;
                                            self.room.abstractRoom.AddEntity(abstractCreature);
                                            abstractCreature.RealizeInRoom();
                                        }
                                    }
                                    // Reached for every cycle number, so cycles other than 0 and 1
                                    // just mark the player as started.
                                    Main.hasStartedFirstCycle.Add(self.abstractCreature);
                                }
                            }
                        }
                    }
                }
                catch (System.SystemException e) { Main.CustomLogException(e); }
            }
        }

        /// <summary>
        /// Keeps uncontrolled vultures from grabbing a controlled vulture, and lets a controlled creature snatch objects from their previous grabbers.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The calling entity</param>
        /// <param name="obj">The object being grasped.</param>
        /// <param name="graspUsed">The grasp being used.</param>
        /// <param name="dominance">How dominant this grasp is to this object.</param>
        /// <param name="pacifying">If this grasp pacifies the object</param>
        /// <returns>Whether the grab succeeded</returns>
        public static bool CreatureGrab(
        On.Creature.orig_Grab orig,
        Creature self,
        PhysicalObject obj,
        int graspUsed,
        int chunkGrabbed,
        Creature.Grasp.Shareability shareability,
        float dominance,
        bool overrideEquallyDominant,
        bool pacifying)
        {
            // An uncontrolled vulture can never grab a controlled vulture. The grab fails without
            // calling orig.
            if (obj is Vulture && Main.isParasiteControlled(obj as Vulture) && self is Vulture && !Main.isParasiteControlled(self)) return false;
            // Holders are collected only when self is controlled, and before orig. Snatch
            // notifications therefore go to whoever held the object before this grab; for an
            // uncontrolled grabber the list stays empty.
            List<Creature> grabbers = new List<Creature>();
            if (Main.isParasiteControlled(self) && obj.grabbedBy.Count > 0) foreach (Creature.Grasp j in obj.grabbedBy)
                {
                    grabbers.Add(j.grabber);
                }
            bool grabbed = orig(self, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
            if (grabbed)
            {
                // After a successful pacifying grab, a controlled creature that is neither a
                // scavenger nor a player drops everything it holds.
                if (obj is Creature && !(obj is Scavenger) && !(obj is Player) && Main.isParasiteControlled(obj as Creature) && pacifying) (obj as Creature).LoseAllGrasps();
                // Each earlier holder is told that self snatched the object.
                foreach (Creature j in grabbers)
                {
                    j.GrabbedObjectSnatched(obj, self);
                }
            }
            return grabbed;
        }

        /// <summary>
        /// Loads the saved parasitized entities and den data.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The calling SaveState</param>
        /// <param name="str">The save string being loaded.</param>
        /// <param name="game">The running game.</param>
        public static void OnLoadGame(On.SaveState.orig_LoadGame orig, SaveState self, string str, RainWorldGame game)
        {
            // Orig loads first. The den lists and den region names are then cleared, so nothing
            // from an earlier save remains before parsing.
            orig(self, str, game);
            Main.activeDens.Clear();
            Main.inactiveDens.Clear();
            Main.loadedDenRegion = "";
            Main.wantsToLoadDenRegion = "";

            // An empty save string or safari mode loads nothing. The save-string stripping below
            // still runs.
            if (str == "" || self.progression.rainWorld.safariMode)
            {
                Main.CustomLog("PARASITE FOUND NOTHING TO LOAD");
            }
            else
            {
                // Entries are separated by "<svA>" and fields by "<svB>". An entry is kept only if
                // its first field is non-empty, and that field names the entry kind.
                string[] entities = Regex.Split(str, "<svA>");
                List<string[]> splitEntities = new List<string[]>();
                for (int i = 0; i < entities.Length; i++)
                {
                    string[] splitEntity = Regex.Split(entities[i], "<svB>");
                    if (splitEntity.Length != 0 && splitEntity[0].Length > 0)
                    {
                        splitEntities.Add(splitEntity);
                    }
                }


                foreach (string[] i in splitEntities)
                {
                    // Parasitized entities are queued only while no malnourished creatures are
                    // waiting to spawn. The entry's cycle must parse and equal the current cycle,
                    // and it needs at least 8 fields.
                    if (i[0] == "PARASITIZEDENTITY" && Main.malnourishedCreaturesToSpawn.Count <= 0)
                    {
                        bool hasCycle = int.TryParse(i[1], out int capturedCycle);
                        if (hasCycle && capturedCycle == self.cycleNumber && (i.Length >= 8))
                        {
                            Main.CustomLog("QUEUEING PARASITIZED ENTITY! CYCLE: " + capturedCycle.ToString());
                            //valid one
                            string template = i[2];
                            bool hasId = int.TryParse(i[3], out int id);
                            bool hasRoom = int.TryParse(i[4], out int room);
                            bool hasX = int.TryParse(i[5], out int x);
                            bool hasY = int.TryParse(i[6], out int y);
                            bool hasNode = int.TryParse(i[7], out int node);
                            string region = "";
                            string[] carryObjects = null;
                            string controllerRegion = "";
                            bool nonNative = false;
                            int skipShutdownTime = -2000;
                            int timeInRoom = -1;
                            int originalCycle = capturedCycle;
                            bool collectedAny = false;
                            int numberOfSeeds = 0;
                            if (i.Length > 8)
                            {
                                region = i[8];
                            }
                            
                            if (i.Length > 9)
                            {
                                // A present but unparsable optional field does not keep its
                                // default, because TryParse writes false or 0 on failure. A
                                // malformed field 10, for example, gives 0 instead of -2000.
                                bool.TryParse(i[9], out nonNative);
                            }
                            
                            if (i.Length > 10)
                            {
                                int.TryParse(i[10], out skipShutdownTime);
                            }

                            if (i.Length > 11)
                            {
                                int.TryParse(i[11], out timeInRoom);
                            }

                            if (i.Length > 12)
                            {
                                int.TryParse(i[12], out originalCycle);
                            }

                            if (i.Length > 13)
                            {
                                bool.TryParse(i[13], out collectedAny);
                            }

                            if (i.Length > 14)
                            {
                                int.TryParse(i[14], out numberOfSeeds);
                            }

                            // Carried objects are split on "<carry>". "Empty" or an empty field
                            // means there are none.
                            if (i.Length > 15 && i[15] != "Empty" && i[15] != "")
                            {
                                carryObjects = Regex.Split(i[15], "<carry>");
                            }

                            if (i.Length > 16)
                            {
                                controllerRegion = i[16];
                            }

                            // The creature is queued only if every required integer parsed.
                            // Otherwise the entry is dropped silently.
                            if (template != null && hasId && hasRoom && hasX && hasY && hasNode)
                            {
                                Main.CustomLog("ID: " + id.ToString());
                                Main.CustomLog("ROOM: " + room.ToString());
                                Main.CustomLog("X: " + x.ToString());
                                Main.CustomLog("Y: " + y.ToString());
                                Main.CustomLog("NODE: " + timeInRoom.ToString());
                                Main.CustomLog("TEMPLATE: " + template);
                                Main.creaturesToSpawn.Add(new Main.SavedCreatureData(template, new WorldCoordinate(room, x, y, timeInRoom), id, room, node, skipShutdownTime, nonNative, region, originalCycle, collectedAny, numberOfSeeds, carryObjects, controllerRegion));
                            }
                        }
                    }
                    else if (i[0] == "SAVEDDENDATA")
                    {
                        // A den data entry hands its second field to loadInactiveDens, and the
                        // resulting inactive den count is logged.
                        Main.CustomLog("LOADING DEN DATA");
                        Main.loadInactiveDens(i[1]);
                        Main.CustomLog("LOADED " + Main.inactiveDens.Count.ToString());
                    }
                }
            }
            //THE IMPORTANT PART
            //remove the parasite savefile from the unrecognizedstrings. This ensures we dont save the parasite again later for no reason and prevents duplications.
            int stringCount = self.unrecognizedSaveStrings.Count;
            int index = 0;
            // When an entry is removed, index and count both step back, so the string shifted into
            // that slot is checked next. For ["A", "PARASITIZEDENTITY…", "SAVEDDENDATA…"], slot 1
            // is removed twice and the loop ends with ["A"].
            while(index < stringCount)
            {
                string j = self.unrecognizedSaveStrings[index];
                if (j.Contains("PARASITIZEDENTITY") || j.Contains("SAVEDDENDATA"))
                {
                    self.unrecognizedSaveStrings.RemoveAt(index);
                    --index;
                    --stringCount;
                }
                ++index;
            }
        }
        /// <summary>
        /// Revived egg bugs don't drop eggs.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The exploding entity</param>
        public static void EggBugDropEggs(On.EggBug.orig_DropEggs orig, EggBug self)
        {

            // For a revived egg bug the original is never called.
            if (self.vars().wasrevived) { }
            else orig(self);
        }
        /// <summary>
        /// Revived egg bugs don't show eggs.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The unlucky entity with egghair</param>
        /// <returns>Should eggs be shown right now?</returns>
        public static bool EggBugShowEggs(Main.orig_ShowEggs orig, EggBugGraphics self)
        {

            // A revived bug's graphics report no eggs, whatever the original would return.
            if (self.bug.vars().wasrevived) { return false; }
            return orig(self);
        }

        /// <summary>
        /// Skips the game over in a single player parasite story session while control on death is active.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The calling game</param>
        /// <param name="dependentOnGrasp">The grasp the game over depends on</param>
        public static void Game_Over(On.RainWorldGame.orig_GameOver orig, RainWorldGame self, Creature.Grasp dependentOnGrasp)
        {
            // With no co-op, control on death on, no true game over, and a parasite story
            // character, orig is skipped and the game over does nothing. The check reads
            // Main.game, not self.
            if ((!ModManager.CoopAvailable) && (Main.controlondeath) && (!Main.IsTrueGameOver) && Main.game.IsStorySession && Main.isParasite(Main.game.StoryCharacter))
            {
            }
            else orig(self, dependentOnGrasp);
        }
        /// <summary>
        /// A creature is entering a den.
        /// If it carries a parasite or a parasite-controlled creature, that parasite either loses its death chances
        /// or queues control of the entering creature, depending on control on death.
        /// A controlled creature in a story session is moved into the den together with everything stuck to it, instead of the original behaviour.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The entity trying to enter</param>
        /// <param name="den">The position that the entity is trying to enter.</param>

        public static void IsEnteringDen(On.AbstractCreature.orig_IsEnteringDen orig, AbstractCreature self, WorldCoordinate den)
        {
            // Set when a parasite player hands control to the entering creature. That player's
            // state is forced back to alive at the end.
            PlayerState trueplayerstate = null;
            // Read before the loop, because setControlled calls in the loop can make self
            // controlled. The den path below needs self to be controlled both before and after the
            // loop.
            bool wasControlled = Main.isParasiteControlled(self);





            // Sticks are walked from the last to the first. Only sticks with self as A and a
            // creature as B are handled, so npcab is always self.
            int i = self.stuckObjects.Count - 1;
            while (i >= 0)
            {

                
                if (self.stuckObjects[i].A is AbstractCreature && self.stuckObjects[i].A == self && self.stuckObjects[i].B is AbstractCreature)
                {

                    AbstractCreature npcab = self.stuckObjects[i].A as AbstractCreature;
                    AbstractCreature ctrlab = self.stuckObjects[i].B as AbstractCreature;
                    if (!Main.isParasiteControlled(npcab))
                    {
                        // A living parasite slugcat stuck to the uncontrolled entering creature
                        // either loses its death chances or, with control on death, is queued to
                        // take control of self.
                        if (ctrlab.creatureTemplate.type == CreatureTemplate.Type.Slugcat && ctrlab.realizedCreature != null && !ctrlab.realizedCreature.dead && Main.isParasite(ctrlab.realizedCreature as Player))
                        {
                            if (!Main.controlondeath) { ctrlab.vars().deathchances = 0; }
                            else
                            {
                                Player p = ctrlab.realizedCreature as Player;
                                npcab.vars().queuedcontrol = p;
                                p.vars().setControlled(self);
                                trueplayerstate = p.playerState;
                            }
                        }
                        else if (Main.isParasiteControlled(ctrlab))
                        {
                            if (!Main.controlondeath)
                            {
                                Player p = ctrlab.vars().controller;
                                p.vars().ctrlervars.deathchances = 0;
                                ctrlab.vars().clearController();
                                p.vars().clearControlled();
                                p.Die();
                            }
                            else
                            {
                                npcab.vars().queuedcontrol = ctrlab.vars().controller;
                                RoomCamera c = Main.GetMyCameraOrUnused(ctrlab);
                                if (c != null) { c.followAbstractCreature = npcab; }
                                ctrlab.vars().ctrlervars.setControlled(self);
                            }
                        }
                    }
                }
                i--;
            }
            // inden and denpos are recorded on every call. AbstractCreatureInDenUpdate uses denpos
            // to look up den data.
            self.vars().inden = true;
            self.vars().denpos = den;
            // A creature controlled before and after the loop, in a story session, enters the den
            // by this custom path instead of orig.
            if (wasControlled && Main.isParasiteControlled(self) && Main.game.IsStorySession)
            {
                Main.CustomLog("PARASITE ENTERING DEN");
                if (den.room != self.pos.room || den.abstractNode != self.pos.abstractNode)
                {
                    self.Move(den);
                }
                self.InDen = true;
                // The j < Count check guards against the stick list shrinking during the loop.
                // Sticks where a creature holds self are deactivated, but both ends are still
                // moved to the den position and into the den.
                for (int j = self.stuckObjects.Count - 1; j >= 0; j--)
                {
                    if (j < self.stuckObjects.Count)
                    {
                        AbstractPhysicalObject.AbstractObjectStick abstractObjectStick = self.stuckObjects[j];
                        if (abstractObjectStick.B == self && abstractObjectStick.A is AbstractCreature)
                        {
                            abstractObjectStick.Deactivate();
                        }
                        if (den.room != abstractObjectStick.A.pos.room || den.abstractNode != abstractObjectStick.A.pos.abstractNode)
                        {
                            abstractObjectStick.A.Move(den);
                        }
                        if (den.room != abstractObjectStick.B.pos.room || den.abstractNode != abstractObjectStick.B.pos.abstractNode)
                        {
                            abstractObjectStick.B.Move(den);
                        }
                        if (!abstractObjectStick.A.InDen)
                        {
                            self.Room.MoveEntityToDen(abstractObjectStick.A);
                        }
                        if (!abstractObjectStick.B.InDen)
                        {
                            self.Room.MoveEntityToDen(abstractObjectStick.B);
                        }
                    }
                }
                // Setting remainInDenCounter to 0 stops the game's own den timer from holding the
                // creature.
                self.remainInDenCounter = 0;
            }
            else
            {
                orig(self, den);
            }
            // Runs after either path, so the player who handed over control is left alive and not
            // permanently dead.
            if (trueplayerstate != null)
            {
                trueplayerstate.permaDead = false;
                trueplayerstate.alive = true;
            }
        }

        /// <summary>
        /// A controlled creature ignores occupied dens, except for tentacle plants and pole mimics.
        /// With a vulture room picker a new den data is recorded, otherwise the creature stays in the den and eats what it holds.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The entity given the chance to enter its den.</param>
        /// <param name="den">The den position.</param>
        public static void OpportunityToEnterDen(On.AbstractCreature.orig_OpportunityToEnterDen orig, AbstractCreature self, WorldCoordinate den)
        {
            if (Main.isParasiteControlled(self))
            {
                
                // A controlled creature does not enter an occupied den, except tentacle plants and
                // pole mimics.
                if (self.Room.DenOccupied(den) && self.creatureTemplate.type != CreatureTemplate.Type.TentaclePlant && self.creatureTemplate.type != CreatureTemplate.Type.PoleMimic) return;
                // With a vulture room picker, a den at a new position is added once to activeDens
                // with its room and region names. Nothing is eaten in this case.
                if (Main.vultureRoomPicker != null && self.creatureTemplate.type != CreatureTemplate.Type.TentaclePlant && self.creatureTemplate.type != CreatureTemplate.Type.PoleMimic)
                {
                    if (Main.GetDenDataWithPos(den) == null)
                    {
                        Main.activeDens.Add(new DenData(den, den.ResolveRoomName(), Main.game.world.region.name));
                        Main.CustomLog("Create new den data at position " + den.ToString());
                    }
                }
                else
                {
                    // Otherwise the creature stays 60 ticks. If its first grasp holds a creature,
                    // that prey is killed with self's kill tag, consumed with credit to the
                    // controller, and the stay becomes 200 ticks.
                    self.remainInDenCounter = 60;
                    if (self.realizedCreature != null && self.realizedCreature.grasps[0] != null && self.realizedCreature.grasps[0].grabbed is Creature)
                    {
                        (self.realizedCreature.grasps[0].grabbed as Creature).SetKillTag(self);
                        (self.realizedCreature.grasps[0].grabbed as Creature).Die();
                        Main.CreatureConsumed(self, self.realizedCreature.grasps[0].grabbed as Creature, self.vars().controller);
                        self.remainInDenCounter = 200;
                    }
                }
                // Both branches end with a controlled creature moved into the den. Uncontrolled
                // creatures use orig.
                self.Room.MoveEntityToDen(self);
            }
            else orig(self, den);
        }

        /// <summary>
        /// returns hypothermia.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">A creature you may want to get the hypothermia for</param>
        /// <returns>That creature's hypothermia, or the controlled creature's while the meter asks for a parasitizing player</returns>
        public static float getHypothermia(Main.orig_getHypothermia orig, Creature self)
        {
            Player player = self as Player;
            // The parasitizing player reports its controlled creature's hypothermia only while the
            // flag is set, which HypothermiaMeterUpdate does during its own update. Other callers
            // get the player's own value.
            if (player != null && Main.isParasitizing(player) && Main.overrideHypothermiaValue)
            {
                return self.vars().controlling.Hypothermia;
            }
            return orig(self);
        }
        /// <summary>
        /// The flag is raised just around the meter's original update, so only reads made during it
        /// see the controlled creature's value.
        /// </summary>
        public static void HypothermiaMeterUpdate(On.MoreSlugcats.HypothermiaMeter.orig_Update orig, MoreSlugcats.HypothermiaMeter self)
        {
            Main.overrideHypothermiaValue = true;
            orig(self);
            Main.overrideHypothermiaValue = false;
        }

        /// <summary>
        /// Custom code for the den function for abstract creatures. Tentacle plants and pole mimics keep the original behaviour.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The creature in the den.</param>
        /// <param name="time">Elapsed time passed on to the original method</param>
        public static void AbstractCreatureInDenUpdate(On.AbstractCreature.orig_InDenUpdate orig, AbstractCreature self, int time)
        {
            // A realized controlled creature is handed to OnParasiteEnterDen instead of orig when
            // several conditions hold. It must not be a tentacle plant or pole mimic, a vulture
            // room picker and a game must exist, and no control may be queued. The den also needs
            // recorded den data, or an allowed offscreen den that exists, or the cycle must be
            // ending.
            if (self.creatureTemplate.type != CreatureTemplate.Type.TentaclePlant
                && self.creatureTemplate.type != CreatureTemplate.Type.PoleMimic
                && self.realizedCreature != null && Main.isParasiteControlled(self) && Main.vultureRoomPicker != null && Main.game != null && self.vars().queuedcontrol == null
                && (Main.GetDenDataWithPos(self.vars().denpos) != null || (self.vars().accessOffscreenDen && Main.GetOffScreenDenData() != null) || Main.cycleEnding))
            {
                // Creatures in a border den do nothing here, and orig is not called for them
                // either.
                if (!self.vars().inborderden)
                {
                    RoomStuff.TemporaryRooms.OnParasiteEnterDen(self, self.Room, self.vars().denpos.abstractNode);
                }
            }
            else
            {
                // On the original path, a controlled creature first loses its night-creature and
                // pre-cycle flags.
                if (Main.isParasiteControlled(self))
                {
                    self.nightCreature = false;
                    self.preCycle = false;
                }
                orig(self, time);
            }
        }


        /// <summary>
        /// If the entity is exiting a den, we ensure their vars() are correct
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The entity leaving the den (hopefully)</param>
        public static void IsExitingDen(On.AbstractCreature.orig_IsExitingDen orig, AbstractCreature self)
        {
            // Den flags are cleared before orig, so the exit runs with the creature no longer
            // marked in a den.
            if (self.vars() != null)
            {
                self.vars().inden = false;
                self.vars().inborderden = false;
            }
            orig(self);
            // Control queued by IsEnteringDen is applied after orig and then cleared. The camera
            // is moved to self only if it was still following the stored controllerabstract.
            if (self.vars() != null && self.vars().queuedcontrol != null)
            {
                self.controlled = true;
                self.vars().queuedcontrol.vars().setControlled(self);
                self.vars().queuedcontrol = null;
                RoomCamera c = Main.GetMyCameraOrUnused(self);
                if (c != null && c.followAbstractCreature == self.vars().controllerabstract) { c.followAbstractCreature = self; }
            }
        }


        public static void ShortcutHelperAddPushOutObject(On.ShortcutHelper.orig_AddPushOutObject orig, ShortcutHelper self, PhysicalObject obj)
        {
            // Controlled centipedes are never added as push-out objects; orig is skipped for them.
            Centipede cent = obj as Centipede;
            if (cent != null && Main.isParasiteControlled(cent)) return;
            orig(self, obj);
        }

        public static void CreatureSpitOutOfShortcut(On.Creature.orig_SpitOutOfShortCut orig, Creature self, IntVector2 pos, Room newRoom, bool spitOutAllSticks)
        {
            // A controlled creature leaving a shortcut into a den room triggers the den tutorial.
            // Its controller's exitsToBeDiscovered is cleared before orig either way.
            if (Main.isParasiteControlled(self.abstractCreature))
            {
                if (newRoom.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom) Main.denTutorialTrigger = true;
                self.vars().controller.exitsToBeDiscovered = null;
            }
            orig(self, pos, newRoom, spitOutAllSticks);
        }

        public static void AbstractCreatureAbstractize(On.AbstractCreature.orig_Abstractize orig, AbstractCreature self, WorldCoordinate coord)
        {
            // Only adds a log line for controlled creatures; the original always runs.
            if (Main.isParasiteControlled(self))
            {
                Main.CustomLog("ABSTRACTIZING CONTROLLED ENTITY " + self);
            }
            orig(self, coord);
        }

        //This is a similar to, but not exactly the Same function as in the official mod as we need to account for when our visual changes.
        //If you dont have this, the DMS/creature bodyType lag behind your -actual- controlled creature when you press the jolly button.
        public static void CreatureJollyInputUpdate(Player self, Creature controlling)
        {
            // Returns unless co-op is available, the player exists, is not in a dream state, and
            // controls a creature that is in a room.
            if (!(ModManager.CoopAvailable && self != null && !self.DreamState && controlling != null) || controlling.room == null) return;
            // cameraSwitchDelay counts down once per call. A value of -1 means no switch is
            // pending.
            if (self.cameraSwitchDelay > 0)
            {
                self.cameraSwitchDelay--;
            }
            // Input is read from the controlled creature, not the player. Without both current and
            // last input nothing else is done.
            if (controlling.inputWithoutDiagonals == null || controlling.lastInputWithoutDiagonals == null)
            {
                return;
            }

            Player.InputPackage[] inputArray = new Player.InputPackage[]
            {
                controlling.inputWithoutDiagonals.Value,
                controlling.lastInputWithoutDiagonals.Value
            };

            // On the first frame of a map button press, jollyButtonDown is set and the delay is
            // parked at -1. While the button is held, the flag keeps its value, and releasing it
            // clears the flag.
            if (inputArray[0].mp)
            {
                if (!inputArray[1].mp)
                {
                    self.jollyButtonDown = false;
                    if ((!inputArray[0].mp || !inputArray[1].mp))
                    {
                        self.jollyButtonDown = true;
                        self.cameraSwitchDelay = -1;
                    }
                }
            }
            else
            {
                self.jollyButtonDown = false;
            }

            // Releasing the button after a press sets the delay to 5. The call that brings it to 0
            // is the fifth call after the release, and that call reaches the check below.
            if (!inputArray[0].mp && inputArray[1].mp && self.cameraSwitchDelay == -1)
            {
                self.cameraSwitchDelay = 5;
            }
            // When the countdown hits 0, the camera switches only if no camera already follows the
            // controlled creature. The delay then returns to -1.
            if (self.cameraSwitchDelay == 0)
            {
                RoomCamera c = Main.GetMyCameraOrUnused(controlling.abstractCreature);
                if (c == null || c.followAbstractCreature != controlling.abstractCreature) self.TriggerCameraSwitch();
                self.cameraSwitchDelay = -1;
            }
            // While the button is held, karma, food and rain are shown if the first camera's HUD
            // is not owned by this player.
            if (inputArray[0].mp && inputArray[1].mp && controlling.room.world.game.cameras[0].hud.owner != self)
            {
                controlling.room.world.game.cameras[0].hud.showKarmaFoodRain = true;
            }
        }

        public static float DeathByBiteMultiplierOverride(On.Player.orig_DeathByBiteMultiplier orig, Player self)
        {
            // For a parasite, the result is 100 when lizard insta-kill is on and the parasite is
            // not malnourished, or in any arena session. Otherwise it is 0. Insta-kill off in an
            // arena session still gives 100.
            if (Main.isParasite(self))
            {
                return !((!Main.config.lizardsInstaKill.Value || self.Malnourished) && (self.room == null || !self.room.game.IsArenaSession)) ? 100f : 0f;
            }
            else return orig(self);
        }
        public static void AbstractCreatureCtor(On.AbstractCreature.orig_ctor orig, AbstractCreature self, World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID)
        {
            orig(self, world, creatureTemplate, realizedCreature, pos, ID);

            // After orig, in a More Slugcats parasite story past cycle 0 without thefungus, every
            // new abstract creature is winterized. Blizzard-adapted ones also become hypothermia
            // immune, and blizzard wanderers ignore the cycle.
            if (ModManager.MSC && Main.storysession && Main.isParasite(Main.game.StoryCharacter) && Main.game.GetStorySession.saveState.cycleNumber != 0 && !Main.thefungus)
            {
                if (self.creatureTemplate.BlizzardAdapted)
                {
                    self.HypothermiaImmune = true;
                }
                self.Winterized = true;
                if (self.creatureTemplate.BlizzardWanderer)
                {
                    self.ignoreCycle = true;
                }
            }
        }
        /// <summary>
        /// Records the native region, keeps unrealized controlled creatures in their realized room and removes parasitizing players from rooms.
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The updated creature</param>
        /// <param name="time">Elapsed time passed on to the original method</param>
        public static void AbstractCreatureUpdate(On.AbstractCreature.orig_Update orig, AbstractCreature self, int time)
        { 
            orig(self, time);
            // The native region is written only while it is still empty, so the first update with
            // a region sets it for good.
            if (self.vars() != null && self.vars().nativeregion == "" && self.world != null && self.world.region != null)
            {
                self.vars().nativeregion = self.world.region.name;
            }
            // A controlled creature that is not realized, but whose room is realized, is moved
            // into its room's den and straight back out.
            if (Main.isParasiteControlled(self) && self.realizedCreature == null)
            {
                if (self.Room.realizedRoom != null)
                {
                    self.Room.MoveEntityToDen(self);
                    self.Room.MoveEntityOutOfDen(self);
                }
                

            }
            // A parasitizing player still found in an abstract room is removed from it on each
            // update, with a log line.
            if (Main.isParasitizing(self))
            {
                Main.CustomLog("PLAYER STILL IN ROOM DESPITE PARASITIZATION!");
                AbstractRoom a = self.TryGetAbstractRoom();
                if (a != null)
                {
                    a.RemoveEntity(self);
                }    
            }
        }
        public static void ThrowToGetFree(On.Player.orig_ThrowToGetFree orig, Player self, bool eu)
        {
            // Read before orig, so the check reflects whether either hand held something when the
            // struggle began. If so, usedToParasiteCounter drops by 120 afterwards.
            bool wasHolding = (self.grasps[0] != null || self.grasps[1] != null);
            orig(self, eu);
            if (wasHolding) self.vars().usedToParasiteCounter -= 120;
        }

        /// <summary>
        /// Initialize the vars
        /// </summary>
        /// <param name="orig">Original Method (this method is hooked)</param>
        /// <param name="self">The created graphics module</param>
        /// <param name="ow">The owner of the graphics module</param>
        /// <param name="internalContainers">Passed on to the original constructor</param>
        public static void CreatureGraphicsCreated(On.GraphicsModule.orig_ctor orig, GraphicsModule self, PhysicalObject ow, bool internalContainers)
        {
            orig(self, ow, internalContainers);
            // After the original constructor, a creature owner with vars gets onGraphicsCreated
            // with the new module.
            if (ow is Creature && (ow as Creature).vars() != null)
            {
                (ow as Creature).vars().onGraphicsCreated(ow as Creature, self);
            }
        }

        //Controlled creatures keep their graphics module.
        public static void CreatureGraphicsRemoved(On.PhysicalObject.orig_RemoveGraphicsModule orig, PhysicalObject self)
        {
            // Controlled creatures skip removal entirely and keep their module. All others run
            // orig and then onGraphicsRemoved.
            if (self is Creature && Main.isParasiteControlled(self as Creature))
            {
            }
            else
            {
                orig(self);
                if (self is Creature && (self as Creature).vars() != null)
                {
                    (self as Creature).vars().onGraphicsRemoved(self as Creature);
                }
            }
        }

        //////////////////////////////////////////////////
        // Passage Tracker Support
        public static void setPassageTrackerRoom(Creature creature)
        {
            // A second catch-all around the direct call swallows any exception from it, including
            // one raised when that method cannot be compiled without the tracker assembly.
            try
            {
                setPassageTrackerRoomDirect(creature);
            }
            catch {}
        }
        
        public static void setPassageTrackerRoomDirect(Creature creature)
        {
            try
            {
                PassageTrackerMod.PassageTracker.room = creature.room;
            }
            catch {}
        }

        //////////////////////////////////////////////////
        //Controlled air breathers are treated as dead in the air breather update
        public static void ILAirBreatherUpdate(ILContext context)
        {
            ILCursor c = new ILCursor(context);

            // Looks for the pattern: load this, call get_dead, branch if true. If the match fails,
            // the method is logged and left unchanged.
            if (!c.TryGotoNext(
                i => i.MatchLdarg(0),
                i => i.MatchCall<Creature>("get_dead"),
                i => i.OpCode == OpCodes.Brtrue))
            {
                Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR AIRBREATHER!";
                return;
            }
                

            // Steps past ldarg.0, so the cursor sits on the get_dead call, which is removed.
            c.Index++;

            c.Remove();

            // The delegate consumes the creature already on the stack and returns dead or
            // controlled. The existing branch therefore also takes the dead path for controlled
            // creatures.
            c.EmitDelegate<Func<AirBreatherCreature, bool>>(
                (self) => self.dead || Main.isParasiteControlled(self));
        }
    }
}
