/*
 * Hooks into the Rain World mod lifecycle and end-of-cycle flow for the parasite mechanic, in
 * which a player controls another creature. OnModInit lets the game's own init finish first, then
 * applies hooks, registers the config, detects companion mods by id and installs their integration
 * hooks once. At a win, GameWin moves each player to where its host or den actually leads,
 * serializes controlled hosts into the save's unrecognized strings through AddToSave, runs the
 * original Win, and then puts player rooms back. GameUpdate does first-frame room scans, deferred
 * den loading, shelter list refreshes and tutorial messages around the original update. Static
 * state such as game, the den collections and the tutorial flags is shared between these methods.
 */
using System;
using RWCustom;
using UnityEngine;
using BepInEx;
using System.Security.Permissions;
using MoreSlugcats;
using BepInEx.Logging;
using MonoMod.RuntimeDetour;
using System.Runtime.CompilerServices;
using MonoMod.Cil;
using On;
using Mono.Cecil.Cil;
using System.Reflection;
using static System.Collections.Specialized.BitVector32;
using static AbstractPhysicalObject.AbstractObjectStick;
using AbsCon = On.AbstractCreature;
using System.Collections.Generic;
using System.Linq;
using static AbstractPhysicalObject;
using static SlugcatStats;
using QuasaRen;
using Expedition;
using Hailstorm;
using Pom;

namespace QuasaRen;

public partial class Main : BaseUnityPlugin
{
    /// <summary>
    /// Invokes the original first so the base game and other mods finish their own init before
    /// hooks and the options interface are registered here.
    /// </summary>
    public static void OnModInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
    {
        orig.Invoke(self);

        ApplyHooks();
        MachineConnector.SetRegisteredOI(MOD_ID, config);

        // Cleared before the scan so these six flags reflect only mods in the current ActiveMods
        // list, even if init runs more than once.
        bellyPlus = false;
        cameraScroll = false;
        bloodMod = false;
        dressMySlugcat = false;
        POMmod = false;
        theIncandescent = false;

        // Ids are compared exactly and case-sensitively, and the else-if chain means each active
        // mod can set at most one flag.
        foreach (ModManager.Mod mod in ModManager.ActiveMods)
        {
            if (mod.id == "willowwisp.bellyplus") { bellyPlus = true; }
            else if (mod.id == "SBCameraScroll") { cameraScroll = true; }
            else if (mod.id == "blood") { bloodMod = true; }
            else if (mod.id == "LineOfSight") { lineOfSightmod = true; }
            else if (mod.id == "pom") { POMmod = true; }
            else if (mod.id == "dressmyslugcat") { dressMySlugcat = true; }
            else if (mod.id == "theincandescent") { theIncandescent = true; }
        }
        // Rebuilt on every init call; it is a plain list of creature types.
        unrevivable = [CreatureTemplate.Type.Snail, CreatureTemplate.Type.Slugcat, CreatureTemplate.Type.TubeWorm, CreatureTemplate.Type.Leech, CreatureTemplate.Type.SeaLeech, DLCSharedEnums.CreatureTemplateType.JungleLeech, MoreSlugcatsEnums.CreatureTemplateType.SlugNPC];

        // The guard makes the integration hooks below install at most once per process, while the
        // detection flags above are still refreshed on every call.
        if (!onInitHooks)
        {
            onInitHooks = true;

            if (cameraScroll)
            {
                CustomLog("TRY SETUP SBCAMERASCROLL HOOKS!");
                // The empty catch swallows any exception from the integration setup so init
                // continues; the following "SETUP" log line is written whether or not setup
                // succeeded.
                try
                {
                    CamScrollHooks.setupCamScrollHooks();
                }
                catch { }
                CustomLog("SETUP SBCAMERASCROLL HOOKS!");
            }
            if (theIncandescent)
            {
                CustomLog("TRY SETUP HAILSTORM HOOKS!");
                // Same pattern as above: any failure is swallowed and the completion log still
                // runs.
                try
                {
                    HailstormHooks.setupHailstormHooks();
                }
                catch { }
                CustomLog("SETUP HAILSTORM HOOKS!");
            }
            if (POMmod)
            {
                CustomLog("TRY SETUP POM HOOKS!");
                try
                {
                    POMHooks.setupPOMHooks();
                }
                catch { }
                CustomLog("SETUP POM HOOKS!");
            }
            if (lineOfSightmod)
            {
                CustomLog("TRY SETUP LOS HOOKS!");
                try
                {
                    LineOfSightHooks.setupLOSHooks();
                }
                catch { }
                CustomLog("SETUP LOS HOOKS!");
            }
        }
    }

    /// <summary>
    /// The value is assigned only after the original post-init has completed.
    /// </summary>
    public static void PostModInit(On.RainWorld.orig_PostModsInit orig, RainWorld self)
    {
        orig.Invoke(self);
        parasitename = new("MelnozoParasite", false);
    }
    /// <summary>
    /// Builds an IL manipulator that prepends a check to the target method: the delegate is called,
    /// and if it returns false execution branches to the label and the original body runs
    /// unchanged; if it returns true, the bare ret exits at once. Because the ret pushes no value,
    /// it fits methods that return void.
    /// </summary>
    public static ILContext.Manipulator OverrideHook(Func<bool> func)
    {
        return new ILContext.Manipulator(delegate (ILContext context)
        {
            ILCursor cursor = new(context);
            cursor.EmitDelegate(func);
            ILLabel label = cursor.DefineLabel();
            cursor.Emit(OpCodes.Brfalse, label);
            cursor.Emit(OpCodes.Ret);
            cursor.MarkLabel(label);
        });
    }
    /// <summary>
    /// Creates a runtime detour from hookinto to tohook, applies it, and returns the handle so the
    /// caller can keep a reference to it.
    /// </summary>
    public static Hook setupHook(MethodInfo hookinto, MethodInfo tohook)
    {
        Hook hook = new(hookinto, tohook);
        hook.Apply();
        return hook;
    }
    /// <summary>
    /// Swaps shortcut vessels between a controlled creature and its player. With reset false, the
    /// first vessel carrying a parasite-controlled creature gets its controller instead, and the
    /// method returns true at once, so only one vessel changes per call. With reset true, every
    /// vessel carrying a parasitizing player is switched back to the real host, and the result is
    /// false. When there is no game, nothing happens.
    /// </summary>
    public static bool simulatePlayerInCreaturesShortcut(bool reset)
    {
        if (game == null) { return false; }
        foreach (ShortcutHandler.ShortCutVessel vessel in game.shortcuts.transportVessels)
        {
            if (!reset && isParasiteControlled(vessel.creature))
            {
                vessel.creature = vessel.creature.vars().controller;
                return true;
            }
            else if (reset && isParasitizing(vessel.creature.abstractCreature))
            {
                vessel.creature = vessel.creature.vars().ctrledreal;
            }
        }

        return false;
    }
    /// <summary>
    /// Filters the original list of players who still block progress. A player is dropped only when
    /// all of these hold: it is parasitizing, its host is in a temporary den room or a border den,
    /// the player is ReadyForWinJolly, and its food is at least foodToHibernate. For example, a
    /// ready parasitizing player in a den with 3 food and a threshold of 4 is still kept, because
    /// it is underfed.
    /// </summary>
    public static List<AbstractCreature> PlayersToProgressOrWinOverride(orig_PlayersToProgressOrWin orig, RainWorldGame self)
    {
        List<AbstractCreature> remaining = new();

        foreach (AbstractCreature ply in orig.Invoke(self))
        {
            if (!(isParasitizing(ply) && (ply.vars().controlling.Room is RoomStuff.TemporaryRooms.AbstractDenRoom || (ply.vars().ctrledvars.inborderden)) && (ply.realizedCreature as Player).ReadyForWinJolly) || (ply.realizedCreature as Player).FoodInStomach < (ply.realizedCreature as Player).slugcatStats.foodToHibernate)
            {
                remaining.Add(ply);
            }
        }

        return remaining;
    }
    /// <summary>
    /// Does nothing unless the blood mod was detected. The color is looked up by the creature
    /// template's type name.
    /// </summary>
    public static void Bleed(Room room, Creature emitter, Vector2 vel)
    {
        if (!bloodMod) { return; }

        room.AddObject(new BloodParticle(emitter.RandomChunk.pos, vel, BloodMod.creatureColors[emitter.Template.type.ToString()], emitter.Template.type.ToString()));
    }

    /// <summary>
    /// Adds to save other than abstractcreatures, which is stuff like tutorial info, spawners, player info, etc-
    /// </summary>
    public static string AddToSave(SaveState save, string[] lines)
    {
        // Joins the lines with "<svB>", so ["A","B","C"] becomes "A<svB>B<svB>C". An empty array
        // produces "", and then nothing is added to the save.
        string entry = "";
        if (lines.Length >= 1)
        {
            entry = lines[0];
            foreach (string s in lines)
            {
                if (s == lines[0]) { continue; }
                entry += ("<svB>" + s);
            }
        }
        if (entry != "")
        {
            save.unrecognizedSaveStrings.Add(entry);
        }
        return entry;
    }
    /// <summary>
    /// Controlled creatures are returned as an empty string so they stay out of the region's den
    /// save; GameWin writes them separately as PARASITIZEDENTITY entries.
    /// </summary>
    public static string CreatureToStringInDenPos(On.RegionState.orig_CreatureToStringInDenPos orig, RegionState self, AbstractCreature critter, int validSaveShelter, int activeGate)
    {
        if (isParasiteControlled(critter))
        {
            CustomLog($"Did not save creature {critter} because entity is parasite controlled");
            return "";
        }

        return orig.Invoke(self, critter, validSaveShelter, activeGate);
    }

    /// <summary>
    /// Checks the creature's grip sticks in which it is the one held (B) and the holder (A) is a
    /// creature; the result is true if any such holder is parasite controlled.
    /// </summary>
    public static bool GrabbedByParasite(AbstractCreature creature)
    {
        for (int i = 0; i < creature.stuckObjects.Count; i++)
        {
            if (creature.stuckObjects[i] is AbstractPhysicalObject.CreatureGripStick && creature.stuckObjects[i].B == creature && creature.stuckObjects[i].A is AbstractCreature)
            {
                if (isParasiteControlled(creature.stuckObjects[i].A as AbstractCreature))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Reuses the single shared anchorChunk: it is moved to pos and its velocity is zeroed, so
    /// ConnectChunks pulls the chunk toward a fixed point. Each call overwrites the anchor's
    /// position.
    /// </summary>
    public static void ConnectChunkToPos(BodyChunk chunk, Vector2 pos, float dist, float skewtomassfac, float massfacskew, float elasticity)
    {
        anchorChunk.pos = pos;
        anchorChunk.vel *= 0;
        SharedPhysics.ConnectChunks(chunk, anchorChunk, dist, skewtomassfac, massfacskew, elasticity);
    }

    /// <summary>
    /// Reads the story save through GetStorySession, so it is meant for story sessions only.
    /// </summary>
    public static bool isTutorialSet(DeathPersistentSaveData.Tutorial tutorial) { return game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages.Contains(tutorial); }
    /// <summary>
    /// The first pass returns the camera that already follows self, or that follows self's
    /// controller when self is controlled. The second pass returns the first camera whose target is
    /// usable as a free camera. Returns null if neither pass finds one.
    /// </summary>
    public static RoomCamera GetMyCameraOrUnused(AbstractCreature self)
    {
        List<AbstractCreature> usedcams = new();

        //
        // FIND SELF
        //
        foreach (RoomCamera cam in game.cameras)
        {
            if (cam.followAbstractCreature == self) { return cam; }
            else if (isParasiteControlled(self) && cam.followAbstractCreature == self.vars().controllerabstract ) { return cam; }
        }

        //
        //FIND UNUSED CAMS
        //
        foreach (RoomCamera cam in game.cameras)
        {
            // A camera counts as free if its target is null, marked for deletion, dead, a realized
            // creature that is neither a player nor controlled, or a creature already followed by
            // an earlier camera. For example, if cameras 0 and 1 both follow player A, camera 0
            // records A and camera 1 is returned as a duplicate.
            if (cam.followAbstractCreature == null || cam.followAbstractCreature.slatedForDeletion || !(cam.followAbstractCreature.realizedCreature == null || cam.followAbstractCreature.realizedCreature is Player || isParasiteControlled(cam.followAbstractCreature)) || usedcams.Contains(cam.followAbstractCreature) || cam.followAbstractCreature.state.dead) { return cam; }

            if (cam.followAbstractCreature != null) { usedcams.Add(cam.followAbstractCreature); }
        }

        return null;
    }  

    public static void setTutorial(DeathPersistentSaveData.Tutorial tutorial, bool set) { game.GetStorySession.saveState.deathPersistentSaveData.SetTutorialValue(tutorial, set); }
    public static void GameWin(On.RainWorldGame.orig_Win orig, RainWorldGame self, bool malnourished, bool fromWarpPoint)
    {
        // Outside story mode, none of the save handling applies.
        if (!game.IsStorySession)
        {
            orig.Invoke(self, malnourished, fromWarpPoint);
            return;
        }
        if (self.manager.upcomingProcess != null) { return; } // fixes having 2 warp points open

        if (game.GetStorySession.saveState.cycleNumber == 0 && isParasite(game.StoryCharacter) && !thefungus)
        {
            // little intro ending for parasite cycle 0
            game.GetStorySession.saveState.deathPersistentSaveData.ripPebbles = true;
            game.GetStorySession.saveState.deathPersistentSaveData.ripMoon = true;
        }
        CustomLog("RUNNING BEFORE GAME WIN");
        // Holds each non-parasitizing player's room before Win so it can be restored afterward.
        // Slots for parasitizing players stay 0 and are not read.
        int[] prerooms = new int[game.Players.Count];
        for (int i = 0; i < game.Players.Count; i++)
        {
            AbstractCreature player = game.Players[i];

            //
            // ADD TO SAVE FILE
            //
            CustomLog($"CHECKING {player} FOR SAVE DATA");

            ParasiteVariables ctrlvars = player.vars();

            // For a parasitizing player, the player is placed where its host is, so the original
            // Win sees the host's location. A host inside a temporary den room is mapped to the
            // room's first connection at the den node, with x and y set to -1.
            if (isParasitizing(player))
            {
                WorldCoordinate pos = ctrlvars.controlling.pos;

                if (ctrlvars.controlling.Room is RoomStuff.TemporaryRooms.AbstractDenRoom denroom)
                {
                    player.world.ActivateRoom(ctrlvars.controlling.Room.connections[0]);
                    player.realizedCreature.room = player.world.GetAbstractRoom(ctrlvars.controlling.Room.connections[0]).realizedRoom;
                    pos = new WorldCoordinate(ctrlvars.controlling.Room.connections[0], -1, -1, denroom.denNode);
                }
                else
                {
                    player.realizedCreature.room = ctrlvars.controlling.Room.realizedRoom;
                }
                player.pos = pos;

                // Decided before serialization so the result can be stored with the host.
                bool sicknext = randomSick(ctrlvars.ctrledvars.sick, ctrlvars.ctrledvars.revived, ctrlvars.ctrledvars.cyclesincecontrol, game.GetStorySession.saveState.cycleNumber, ctrlvars.ctrledreal);
                CustomLog($"SICK NEXT CYCLE: {sicknext}");

                List<string> carryablesString = new();
                string saveddata;
                // Only carried players that are NPCs are serialized, each at the host's position.
                if (ctrlvars.ctrledvars.carrying != null)
                {
                    foreach (Player carryable in ctrlvars.ctrledvars.carrying)
                    {
                        if (carryable != null && carryable.isNPC)
                        {
                            carryablesString.Add(SaveState.AbstractCreatureToStringStoryWorld(carryable.abstractCreature, pos));
                        }
                    }
                }
                CustomLog($"CHECK FOR CARRYABLES FROM {player} COMPLETED");

                saveddata = SaveState.AbstractCreatureToStringStoryWorld(ctrlvars.controlling, pos);
                CustomLog($"CREATURE DATA OF {player} RETRIEVED");
                // On a normal win the host goes straight into the save; on a malnourished win it
                // is queued in malnourishedCreaturesToSpawn instead.
                if (!malnourished)
                {
                    CustomLog("ADDING PARASITIZED ENTITY TO SAVE FILE");
                    // Carried creature strings are joined with "<carry>" and empty entries are
                    // skipped, so two pups give "p1<carry>p2". With no carried creatures the value
                    // is "Empty".
                    string carriedData = "";
                    if (carryablesString.Count > 0)
                    {
                        foreach (string carriedCreature in carryablesString)
                        {
                            if (carriedCreature == "") { continue; }
                            if (carriedData != "") {carriedData += "<carry>"; }
                            carriedData += carriedCreature;
                        }
                    }
                    else
                    {
                        carriedData = "Empty";
                    }
                    // The field order here is the record's format: tag, next cycle number, type,
                    // ID number, room, x, y, player number, region, revived, meat left, den node
                    // or -1, control start cycle, next-cycle sickness, sick time and carried data,
                    // followed last by the host's full creature string. sicktime is incremented
                    // while sick, so sick with 3 is written as 4. Any reader of this entry depends
                    // on this order.
                    CustomLog($"DATA: {AddToSave(game.GetStorySession.saveState, new string[]{
                    "PARASITIZEDENTITY",
					(game.GetStorySession.saveState.cycleNumber + 1).ToString(),
					ctrlvars.controlling.creatureTemplate.type.ToString(),
					ctrlvars.controlling.ID.number.ToString(),
                    pos.room.ToString(),
					pos.x.ToString(),
					pos.y.ToString(),
					(player.state as PlayerState).playerNumber.ToString(),
					ctrlvars.controlling.world.region.name,
					ctrlvars.ctrledvars.revived.ToString(),
                    ctrlvars.controlling.state.meatLeft.ToString(),
                    ctrlvars.ctrledvars.inden ? ctrlvars.ctrledvars.denpos.abstractNode.ToString() : (-1).ToString(),
                    ctrlvars.ctrledvars.cyclesincecontrol.ToString(),
                    sicknext.ToString(),
                    (ctrlvars.ctrledvars.sick ? ctrlvars.ctrledvars.sicktime + 1 : ctrlvars.ctrledvars.sicktime).ToString(),
                    carriedData,
                    saveddata})}");
                }
                else
                {
                    CustomLog("ADDING PARASITIZED ENTITY TO MALNOURISHED CREATURES");
					malnourishedCreaturesToSpawn.Add(new SavedCreatureData(ctrlvars.controlling.creatureTemplate.type.ToString(), pos, ctrlvars.controlling.ID.number, pos.room, (player.state as PlayerState).playerNumber, ctrlvars.controlling.state.meatLeft, ctrlvars.ctrledvars.revived, ctrlvars.controlling.world.region.name, ctrlvars.ctrledvars.cyclesincecontrol, sicknext, ctrlvars.ctrledvars.sick ? ctrlvars.ctrledvars.sicktime + 1 : ctrlvars.ctrledvars.sicktime, carryablesString.ToArray(), saveddata));
                }
                CustomLog($"CHECK FOR SAVE DATA OF {player} COMPLETE");
            }
            else
            {
                // A non-parasitizing player standing in a temporary den room is moved to that
                // room's first connection, so the original Win sees a real room.
                prerooms[i] = player.pos.room;
                RoomStuff.TemporaryRooms.AbstractDenRoom denroom = player.Room as RoomStuff.TemporaryRooms.AbstractDenRoom;
                if (denroom != null && player.realizedCreature != null)
                {
                    player.world.ActivateRoom(denroom.connections[0]);
                    player.realizedCreature.room = player.world.GetAbstractRoom(denroom.connections[0]).realizedRoom;
                    player.pos.room = denroom.connections[0];
                }
            }
        }
        CustomLog("RUNNING ORIG GAME WIN!");
        // Runs between the relocation and the restore, so the original win logic sees the adjusted
        // rooms and positions.
        orig.Invoke(self, malnourished, fromWarpPoint);

        // Undoes the relocation: parasitizing players have their realized room cleared, and other
        // players get their saved room index back and, if realized, their realized room
        // reattached.
        for (int i = 0; i < game.Players.Count; i++)
        {
            AbstractCreature player = game.Players[i];

            if (isParasitizing(player))
            {
                player.realizedCreature.room = null;
                CustomLog($"RESETTING ROOM OF {player}");
            }
            else
            {
                player.pos.room = prerooms[i];
                if (player.realizedCreature != null && player.Room.realizedRoom != null) player.realizedCreature.room = player.Room.realizedRoom;
                CustomLog($"RESETTING ROOM OF NON-PARASITE {player}");
            }
        }
        // Checked after the original Win has run; it forces the den location and sets both flags
        // again.
        if (game.GetStorySession.saveState.cycleNumber == 1 && isParasite(game.StoryCharacter) && !thefungus)
        {
            // little intro ending for parasite cycle 0
            RainWorldGame.ForceSaveNewDenLocation(game, "CL_S08", false);
			game.GetStorySession.saveState.deathPersistentSaveData.ripPebbles = true;
            game.GetStorySession.saveState.deathPersistentSaveData.ripMoon = true;
        }
    }

    /// <summary>
    /// Runs extra bookkeeping before the original update, and after it shows tutorial messages for
    /// the parasite character.
    /// </summary>
    public static void GameUpdate(On.RainWorldGame.orig_Update orig, RainWorldGame self)
    {
        // Runs once per session, on the first frame where the world has abstract rooms, and scans
        // every room for objects carried by the parasite.
        if (!gameStarted && self.world != null && self.world.abstractRooms != null && self.world.abstractRooms.Length > 0)
        {
            foreach (AbstractRoom absroom in self.world.abstractRooms)
            {
                if (absroom != null) absroom.LookForParasiteCarriedObjects();
            }

            gameStarted = true;
        }

        if (runtimelogs != "")
        {
            CustomLog("PARASITE RUNTIME LOGS:" + runtimelogs);
            runtimelogs = "";
        }

        //
        // LOAD DENS
        //
        if (self.IsStorySession && self.world != null && loadedDenRegion == "" && wantsToLoadDenRegion != "")
        {
            if (inactiveDens.ContainsKey(wantsToLoadDenRegion))
            {
                CustomLog($"Loading {wantsToLoadDenRegion}'s Den Data");
                LoadDenDataFromString(inactiveDens[wantsToLoadDenRegion], self.world);
                loadedDenRegion = wantsToLoadDenRegion;
                wantsToLoadDenRegion = "";
            }
            else
            {
                CustomLog($"No Den Data for {wantsToLoadDenRegion}, setting to region anyway");
                loadedDenRegion = wantsToLoadDenRegion;
                wantsToLoadDenRegion = "";
            }
        }

        //
        // SETUP SHELTERS
        //
        if (self.world != null && (validShelterDens.Count == 0 || !validShelterDens[0].StartsWith(self.world.name)) && self.world.shelters != null && self.world.shelters.Length > 0)
        {
            validShelterDens.Clear();
            for (int i = 0; i < self.world.shelters.Length; i++)
            {
                if (self.world.GetAbstractRoom(self.world.shelters[i]) != null && !self.world.GetAbstractRoom(self.world.shelters[i]).isAncientShelter){
                    validShelterDens.Add(self.world.GetAbstractRoom(self.world.shelters[i]).name);
                    CustomLog($"found {self.world.GetAbstractRoom(self.world.shelters[i]).name}");
                }
            }
        }

        // Every frame, objects stored in active dens are pointed at the current world before the
        // original update runs.
        foreach (DenData den in activeDens)
        {
            foreach(AbstractPhysicalObject obj in den.storedObjects)
            {
                obj.world = self.world;
            }
        }
        orig.Invoke(self);

        // Tutorials show only in story mode with players present, for the parasite character,
        // outside cycle 0, while the cycle is not ending and showtutorials is on.
        if (!cycleEnding && self.IsStorySession && self.Players.Count > 0 && isParasite(self.StoryCharacter) && self.GetStorySession.saveState.cycleNumber != 0 && showtutorials)
        {
            //
            // CONTROL TUTORIAL -- messages seem to break around 180 char limit
            //
            if (config.controlOnConsumption.Value)
            {
                // tutorialphase is one counter shared by every multi-message sequence below, and
                // showntutorials, once set, blocks all sequences that check it. Only one of them
                // progresses, in the order tested. The NPC pipe and den-hold messages do not check
                // either variable. Each phase advances only when PlyTutorialMessage returns true.
                if (!showntutorials && tutorialphase == 0 && !isTutorialSet(ParasiteControlTutorial) && PlyTutorialMessage("To control creatures, you must be consumed by them, or brought to their den. Avoid creatures who don't do such", 170, 220))
                {
                    tutorialphase++;
                }
                if (!showntutorials && tutorialphase == 1 && !isTutorialSet(ParasiteControlTutorial) && PlyTutorialMessage("Creatures who wield powerful bite forces are still capable of killing you, be wary of them", 0, 240))
                {
                    setTutorial(ParasiteControlTutorial, true);
                    showntutorials = true;
                }
            }
            else
            {
                // With control on consumption off, a single message sets the flag and ends the
                // sequence.
                if (!showntutorials && !isTutorialSet(ParasiteControlTutorial) && PlyTutorialMessage("To control creatures, you must kill them, and then revive them. Take note of their power, and store some if you must", 170, 240))
                {
                    setTutorial(ParasiteControlTutorial, true);
                    showntutorials = true;
                }
            }
            if (npctransporttutorial && !isTutorialSet(ParasiteNPCTransport) && PlyTutorialMessage("NPC Pipes teleport you to other NPC Pipes. Hold Jump while entering one to teleport to the farthest, instead of the nearest", 90, 240))
            {
                setTutorial(ParasiteNPCTransport, true);
            }
            if (denTutorialTrigger && !isTutorialSet(DenTutorial) && PlyTutorialMessage( "Hold map to hibernate in creature dens. A starve cycle will trigger if held for longer without proper food", 90, 240))
            {
                setTutorial(DenTutorial, true);
            }
            // This three-message sequence reuses the same phase counter, so it starts only if no
            // earlier sequence has moved tutorialphase past 0.
            if (!showntutorials && tutorialphase == 0 && !isTutorialSet(ParasiteCreatureDens) && PlyTutorialMessage("Creature dens appear as shelters with dots in the middle, creatures use them to avoid the rain or to consume others", 170, 240))
            {
                tutorialphase++;
            }
            if (!showntutorials && tutorialphase == 1 && !isTutorialSet(ParasiteCreatureDens) && PlyTutorialMessage("They function similarly to shelters, you can store items and creatures in them, aswell as hibernate in one", 0, 240))
            {
                tutorialphase++;
            }
            if (!showntutorials && tutorialphase == 2 && !isTutorialSet(ParasiteCreatureDens) && PlyTutorialMessage( "Hold Map while in one in order to hibernate, then press Map again to cancel", 0, 240))
            {
                setTutorial(ParasiteCreatureDens, true);

                showntutorials = true;
            }
            // Also keyed on phase 0, so it competes with the dens sequence for the shared counter.
            if (!showntutorials && tutorialphase == 0 && !isTutorialSet(SiphonFoodTutorial) && PlyTutorialMessage("If required, it is possible to take food from your host without killing it.", 90, 240))
            {
                tutorialphase++;
            }
            if (!showntutorials && tutorialphase == 1 && !isTutorialSet(SiphonFoodTutorial) && PlyTutorialMessage("Hold Map and Throw while inside a creature den to siphon food directly from your host.", 0, 240))
            {
                tutorialphase++;
            }
            if (!showntutorials && tutorialphase == 2 && !isTutorialSet(SiphonFoodTutorial) && PlyTutorialMessage("Alternatively, holding Map and Jump will yield the opposite effect.", 0, 240))
            {
                setTutorial(SiphonFoodTutorial, true);
                showntutorials = true;
            }
        }
    }
    /// <summary>
    /// Decides whether a host will be sick next cycle. It returns false outright for infinite
    /// control time, a creature lock, DaddyLongLegs, or a non-revived Miros bird, BigEel or Miros
    /// vulture; &amp;&amp; binds tighter than ||, so the revived check applies only to those three.
    /// Note that this first check reads the creature's own revived variable, not the parameter.
    /// </summary>
    public static bool randomSick(bool sick, bool revived, int cyclesincecontrol, int curcycle, Creature creature)
    {

        if (config.infiniteControlTime.Value || hasCreatureLock() || creature is DaddyLongLegs || (creature is MirosBird || creature is BigEel || creature.Template.type == DLCSharedEnums.CreatureTemplateType.MirosVulture) && !creature.vars().revived)
        {
            return false;
        }
        // Counts the cycles since control began, as the current cycle minus cyclesincecontrol.
        int age = curcycle - cyclesincecontrol;

        CustomLog($"DETERMINING IF CREATURE IS SICK NEXT CYCLE");
        CustomLog($"AGE: {age}");
        CustomLog($"REVIVED: {revived}");
        CustomLog($"CYCLE SINCE CONTROL: {cyclesincecontrol}");
        CustomLog($"CURRENT CYCLE: {curcycle}");

        float addedpower = getCreatureNutrition(creature, null);

        // For revived hosts, the threshold scales with nutrition and remaining meat. With
        // nutrition 1 and full meat, 7 × 1 × 1 gives 7; with nutrition 2, the lerp gives 1.5, so
        // 10.5 truncates to 10. Templates with at most 1 meat point use a factor of 1.
        int threshold2 = (int)(7f * Mathf.Lerp(addedpower, 1f, 0.5f) * Mathf.Max(creature.Template.meatPoints > 1 ? (float)creature.State.meatLeft / creature.Template.meatPoints : 1f, 0f));
        int threshold3 = (int)(3f * addedpower);
        int threshold4 = (int)(12f * addedpower);

        // A host already sick stays sick. A revived host becomes sick at threshold2. A non-revived
        // host has a 17.5% chance on each evaluation from threshold3 onward and is certainly sick
        // at threshold4; with nutrition 1 that is 3 and 12.
        return sick || revived && age >= threshold2 || !revived && ((age >= threshold3 && UnityEngine.Random.value < 0.175f) || age >= threshold4);
    }
    /// <summary>
    /// Returns true only if every counted player is in a den and ready; with Jolly Co-op on easy
    /// difficulty only living players are counted. An empty list returns true.
    /// </summary>
    public static bool AllPlyCreaturesInDen()
    {
		foreach (AbstractCreature player in (ModManager.JollyCoop && game.rainWorld.options.jollyDifficulty == Options.JollyDifficulty.EASY) ? game.AlivePlayers : game.Players)
        {
			bool denReady = false;
			bool carriedReady = false;
			// denReady is set if any parasite-controlled creature in the player's room has a
			// controller that is ReadyForWinJolly.
			foreach (AbstractCreature roomCreature in player.Room.creatures)
			{
				if (isParasiteControlled(roomCreature) && roomCreature.vars().controller.ReadyForWinJolly)
				{
					denReady = true;
					break;
				}
			}

			// carriedReady is set if any object connected to the player is a controlled creature
			// in a border den, or in a den when UICreatureDens is on, whose controller is ready.
			foreach (AbstractPhysicalObject obj in player.GetAllConnectedObjects())
			{
				if (obj is AbstractCreature && isParasiteControlled(obj as AbstractCreature) && ((obj as AbstractCreature).vars().inborderden || ((obj as AbstractCreature).InDen && config.UICreatureDens.Value)) && (obj as AbstractCreature).vars().controller.ReadyForWinJolly)
				{
					carriedReady = true;
					break;
				}
			}
			// A player passes when it is in a temporary den room or its host, or a carried host,
			// is in a den, and also when it is ready: a parasitizing player must itself be
			// ReadyForWinJolly, while any other player must be realized and either held by a
			// parasite or covered by denReady or carriedReady. The first player that fails ends
			// the check with false.
			if ((player.Room is RoomStuff.TemporaryRooms.AbstractDenRoom || (isParasitizing(player) ? player.vars().ctrledvars.inborderden || (player.vars().controlling.InDen && config.UICreatureDens.Value) : carriedReady)) && (isParasitizing(player) ? (player.realizedCreature as Player).ReadyForWinJolly : player.realizedCreature != null && (player.realizedCreature.grabbedByParasite() || denReady || carriedReady))) { continue; }
            else { return false; }
        }
        return true;
    }
}
