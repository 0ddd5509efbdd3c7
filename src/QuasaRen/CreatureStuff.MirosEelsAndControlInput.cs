/*
 * Adjusts creature and player behaviour while a parasite player controls a host creature, mostly
 * through On.* hooks that call orig unchanged when no parasite control is involved and add or
 * replace steps when it is. The hooks cover Miros bird bites and shortcut entry, big eel
 * possession and swallowing, creatures being carried off through shortcuts, player eating, and
 * Expedition hunting. ControlInputUpdate turns the controller's input into host actions: eating
 * held items or carcasses, and bursting out of the host. State is shared through vars() records:
 * the controller/controlling links, pckpheld, bursttime, deathchances, storedFood and
 * swallowedObjects. ControlInputUpdate reads controller.input[0], so the host's controller link
 * must already be set before it runs.
 */
using MoreSlugcats;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Security.Permissions;
using Menu;
using BepInEx;
using System.Reflection.Emit;
using On;
using RWCustom;
using MonoMod;
using MonoMod.RuntimeDetour;
using Noise;
using Pom;
using HUD;
using System.Security;
using System.Runtime.Remoting.Contexts;
using Color = UnityEngine.Color;
using Expedition;
using QuasaRen;
using System.Runtime.CompilerServices;
using static QuasaRen.Main;
using DressMySlugcat;
using System.Linq.Expressions;
using System.Runtime;
using static QuasaRen.Extensions;
using SBCameraScroll;
using SlugBase.DataTypes;
using static System.Net.Mime.MediaTypeNames;
using IL;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using MonoMod.Cil;
using JollyCoop;
using JollyCoop.JollyHUD;
using Path = System.IO.Path;
using System.ComponentModel.Design;
using System.Runtime.ConstrainedExecution;

namespace QuasaRen
{
    internal static partial class CreatureStuff{
        /// <summary>
        /// Replaces the jaw snap of a parasite-controlled Miros bird. The head lunges, and the
        /// nearest creature chunk within 40 units is bitten. If there is none, the nearest player
        /// item is grabbed. If that also fails, the miss sound plays and the bird may anchor to
        /// terrain. Uncontrolled birds run the game's own snap.
        /// </summary>
        public static void MirosBirdJawSlamShut(On.MirosBird.orig_JawSlamShut orig, MirosBird self)
        {
            if (!isParasiteControlled(self))
            {
                orig(self);
            }
            else
            {
                // snapDir points from neck tip to head. Pulling the tip's velocity back while
                // moving both tip and head 20 units forward makes the visible lunge.
                Vector2 snapDir = Custom.DirVec(self.neck.Tip.pos, self.Head.pos);
                self.neck.Tip.vel -= snapDir * 10f;
                self.neck.Tip.pos += snapDir * 20f;
                self.Head.pos += snapDir * 20f;
                int snapResult = 0;
                // The search is offset snapDir * 10, so targets are looked for slightly ahead of
                // the head, not around its centre.
                BodyChunk bodyChunk = getNearestCreatureBodyChunkTo(self.room, self.Head, 40f, false, false, snapDir * 10f);
                if (bodyChunk != null)
                {
                    Creature creature = bodyChunk.owner as Creature;
                    // snapResult picks the sound below: 0 is a miss, 1 is an item or
                    // non-player creature, 2 is a player.
                    snapResult = ((!(creature is Player)) ? 1 : 2);
                    // Non-player creatures are always bitten (1.5 damage, 30 stun). Players are
                    // bitten only when creaturesHarmPlayers is enabled.
                    if (!(creature is Player) || config.creaturesHarmPlayers.Value) creature.Violence(self.Head, Custom.DirVec(self.Head.pos, bodyChunk.pos) * 11f, bodyChunk, null, Creature.DamageType.Bite, 1.5f, 30f);
                    // A living non-player is only bitten and stays free. Only a dead or dying
                    // creature, or a player, is held in the beak. The grab's last flag follows the
                    // same player-harm setting as the bite.
                    if (creatureDeadOrDying(creature) || creature is Player)
                    {
                        self.Grab(creature, 0, bodyChunk.index, Creature.Grasp.Shareability.NonExclusive, 1f, true, !(creature is Player) || config.creaturesHarmPlayers.Value);
                        // After a successful grab the bird stops looking around, and its jaw is
                        // left nearly closed and not moving.
                        self.AI.creatureLooker.LookAtNothing();
                        self.jawOpen = 0.15f;
                        self.jawVel = 0f;
                    }
                }
                else
                {
                    // Items are only searched when no creature chunk was found, so a creature in
                    // range always wins over an item.
                    var obj = getNearestPlayerItemToChunk(self.room, self.Head, 40f, snapDir * 10f);
                    if (obj != null)
                    {
                        // An item grab counts as result 1, so it plays the same sound as hitting a
                        // non-player creature.
                        snapResult = 1;
                        self.Grab(obj, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, true);
                        self.AI.creatureLooker.LookAtNothing();
                        self.jawOpen = 0.15f;
                        self.jawVel = 0f;
                    }
                }

                if (snapResult == 0)
                {
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Miss, self.Head);
                    // Only the first terrain miss is stored, because an existing anchor keeps
                    // HasValue true. The tile 10 units ahead must be solid or a beam, and the
                    // anchor saved is that tile's centre.
                    if (!self.vars().mirosbirdGrabbedTerrain.HasValue && (self.room.GetTile(self.Head.pos + snapDir * 10f).Solid || self.room.GetTile(self.Head.pos + snapDir * 10f).AnyBeam))
                        self.vars().mirosbirdGrabbedTerrain = self.room.MiddleOfTile(self.Head.pos + snapDir * 10f);
                }
                else if (snapResult == 1)
                {
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Hit_Other, self.Head);
                }
                else
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Hit_Slugcat, self.Head);
            }
        }

        /// <summary>
        /// Lets a parasite-controlled Miros bird walk into shortcuts when mirosBirdRoomTransition
        /// is enabled, since the player cannot steer it there otherwise. Both input values must be
        /// present, and the bird must have been in the room more than 60 ticks. Then a shortcut
        /// entrance is looked for one or two tiles from each body chunk.
        /// </summary>
        public static void MirosBirdAct(On.MirosBird.orig_Act orig, MirosBird self)
        {
            if (isParasiteControlled(self) && self.inputWithDiagonals.HasValue && self.lastInputWithDiagonals.HasValue && config.mirosBirdRoomTransition.Value)
            {
                if (self.enteringShortCut == null && self.inputWithDiagonals.Value.AnyDirectionalInput && self.vars().timeinroom > 60)
                {
                    foreach (BodyChunk b in self.bodyChunks)
                    {
                        // i is 1 and 2, so tiles one and two steps away are checked. With the zero
                        // direction, the chunk's own tile is checked.
                        for (int i = 1; i < 3; i++)
                        {

                            foreach (IntVector2 direction in Custom.fourDirectionsAndZero)
                            {
                                // && binds tighter than ||, so the destination checks apply only
                                // to RoomExit: it must lead to a room that exists and is not a
                                // shelter. Normal and CreatureHole shortcuts are accepted as they
                                // are. The negated straight input must also equal the entrance
                                // hole direction. For example, a bird holding right (1,0) only
                                // enters a hole whose direction is (-1,0).
                                if (self.room.GetTile(self.room.GetTilePosition(b.pos) + direction * i).shortCut > -1 && (self.room.shortcutData((self.room.GetTilePosition(b.pos) + direction * i)).shortCutType == ShortcutData.Type.Normal || self.room.shortcutData((self.room.GetTilePosition(b.pos) + direction * i)).shortCutType == ShortcutData.Type.CreatureHole || self.room.shortcutData((self.room.GetTilePosition(b.pos) + direction * i)).shortCutType == ShortcutData.Type.RoomExit && self.room.ShortcutLeadsTo((self.room.shortcutData((self.room.GetTilePosition(b.pos) + direction * i)))) != null && !self.room.ShortcutLeadsTo((self.room.shortcutData((self.room.GetTilePosition(b.pos) + direction * i)))).shelter) && new IntVector2(-self.inputWithoutDiagonals.Value.x, -self.inputWithoutDiagonals.Value.y) == self.room.ShorcutEntranceHoleDirection(self.room.GetTilePosition(b.pos) + direction * i))
                                {
                                    self.enteringShortCut = self.room.GetTilePosition(b.pos) + direction * i;
                                    // break leaves only the direction loop. A later distance or
                                    // chunk that also matches replaces the chosen tile, because
                                    // enteringShortCut is not checked again inside the loops.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // orig always runs, after any shortcut tile has been set above.
            orig(self);
        }

        /// <summary>
        /// Runs before the eel's own snap. It scans every non-eel object whose chunk lies in the
        /// bite area, checked with half the chunk radius. A parasite player caught there takes over
        /// the eel if the eel is not already controlled and dllCanBePossessed is on. Otherwise that
        /// player's deathchances is set to 0.
        /// </summary>
        public static void BigEelJawsSnap(On.BigEel.orig_JawsSnap orig, BigEel self)
        {
            for (int i = 0; i < self.room.physicalObjects.Length; i++)
            {
                // Each object list is walked backwards, so removing the possessing player from it
                // does not shift objects not yet visited.
                for (int j = self.room.physicalObjects[i].Count - 1; j >= 0; j--)
                {
                    if (!(self.room.physicalObjects[i][j] is BigEel))
                    {
                        for (int k = 0; k < self.room.physicalObjects[i][j].bodyChunks.Length; k++)
                        {
                            if (self.InBiteArea(self.room.physicalObjects[i][j].bodyChunks[k].pos, self.room.physicalObjects[i][j].bodyChunks[k].rad / 2f))
                            {
                                if (self.room.physicalObjects[i][j] is Player && isParasite(self.room.physicalObjects[i][j] as Player))
                                {
                                    Player p = self.room.physicalObjects[i][j] as Player;
                                    if (!(isParasiteControlled(self.abstractCreature)) && config.dllCanBePossessed.Value)
                                    {
                                        p.vars().setControlled(self);
                                        // The camera is moved to the eel only if it was following
                                        // this player, so another player's view is left alone.
                                        var c = GetMyCameraOrUnused(self.abstractCreature);
                                        if (c != null && c.followAbstractCreature == p.abstractCreature)
                                        {
                                            c.followAbstractCreature = self.abstractCreature;
                                        }

                                        self.abstractCreature.controlled =  true;
                                        
                                        // The player is removed from the room's object list, from
                                        // the realized room, and from the abstract room, so it
                                        // only exists as the eel's controller from here on.
                                        self.room.physicalObjects[i].Remove(p);
                                        p.RemoveFromRoom();
                                        p.abstractCreature.Room.RemoveEntity(p.abstractCreature);
                                        // The player is gone from the list, so its other chunks
                                        // are not checked.
                                        break;
                                    }
                                    else
                                    {
                                        p.vars().deathchances = 0;
                                    }

                                }
                            }
                        }
                    }
                }
            }

            orig(self);
        }
        /// <summary>
        /// After the normal update, a conscious parasite-controlled eel is sent out through a sea
        /// exit whenever CanAccessBorderExit allows it from its position with these arguments.
        /// </summary>
        public static void BigEelUpdate(On.BigEel.orig_Update orig, BigEel self, bool eu){
            orig(self,eu);
            if (isParasiteControlled(self) && self.Consious && CanAccessBorderExit(self.abstractCreature.pos, self.room, 85, 85, 85)) {
                self.AccessBorderExit(AbstractRoomNode.Type.SeaExit);
            }
        }

        /// <summary>
        /// FakeCreatureGrasp instances use their own Release. Every other grasp uses the game's
        /// release.
        /// </summary>
        public static void GraspReleaseOverride(On.Creature.Grasp.orig_Release orig, Creature.Grasp self){
            if (self is FakeCreatureGrasp) {
                (self as FakeCreatureGrasp).Release();
            }
            else orig(self);
        }
        /// <summary>
        /// For a controlled eel, every clamped object is destroyed before the game's swallow runs.
        /// Non-small creatures are passed to CreatureConsumed first, crediting the eel's
        /// controller, and then their meatLeft is set to 0.
        /// </summary>
        public static void BigEelSwallow(On.BigEel.orig_Swallow orig, BigEel self){
            if(isParasiteControlled(self)){
            for (int j = 0; j < self.clampedObjects.Count; j++) {
						self.clampedObjects[j].chunk.owner.Destroy();
                        if (self.clampedObjects[j].chunk.owner is Creature && !(self.clampedObjects[j].chunk.owner as Creature).Template.smallCreature) {
                            CreatureConsumed(self,self.clampedObjects[j].chunk.owner as Creature, self.vars().controller, false);
                            (self.clampedObjects[j].chunk.owner as Creature).State.meatLeft = 0;
                        }
            }
            }
            orig(self);
        }
        /// <summary>
        /// After the normal AI update, in Expedition with the "bur-hunted" unlock and once more
        /// than 5% of the cycle has passed, makes this AI's tracker see the host of a living
        /// parasitizing player. This only happens while the host is in a different room from this
        /// creature.
        /// </summary>
        public static void AIUpdate(On.ArtificialIntelligence.orig_Update orig, ArtificialIntelligence self){

            orig(self);


            //expeditionning
            if (ModManager.Expedition && self.creature.world.game.rainWorld.ExpeditionMode && ExpeditionGame.activeUnlocks.Contains("bur-hunted") && self.creature.world.rainCycle.CycleProgression > 0.05f) {
                if(self.tracker != null && self.creature.world.game.Players != null ){
                    // Only the first living parasitizing player is handled. The loop ends at that
                    // player whether or not the rooms differ.
                    for (int i = 0; i < self.creature.world.game.Players.Count; i++) {
                        if(self.creature.world.game.Players[i].realizedCreature != null &&  !(self.creature.world.game.Players[i].realizedCreature as Player).dead && isParasitizing(self.creature.world.game.Players[i].realizedCreature as Player)){
                            AbstractCreature creature = self.creature.world.game.Players[i].vars().controlling;
                            if(self.creature.Room != creature.Room){
                            self.tracker.SeeCreature(creature);
                            return;
                            }
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Controlled creatures skip the game's CreatureTakeFlight entirely, since orig is only
        /// called in the else branch. For any other creature, each grasped creature is checked
        /// first. If it is a parasite host or a living parasite slugcat, the outcome depends on
        /// controlondeath.
        /// </summary>
        public static void CreatureTakeFlight(On.ShortcutHandler.orig_CreatureTakeFlight orig, ShortcutHandler self, Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest)
        {
            if(isParasiteControlled(creature)){
            }
            else{
                if (creature.grasps != null) {
                    foreach (var g in creature.grasps) {
                        if (g != null) {
                            if(g.grabbed is Creature){
                            Creature grabbed = g.grabbed as Creature;
                            if(isParasiteControlled(grabbed.abstractCreature)){
                                // With controlondeath, control moves to the carrying creature
                                // after a 10-tick controldelay. The camera follows it, the old
                                // host dies and is destroyed, and dest is set to start before orig
                                // is called.
                                if(controlondeath){
                                    creature.vars().controldelay = 10;
                                    grabbed.vars().ctrlervars.setControlled(creature);
                                    var c = GetMyCameraOrUnused(creature.abstractCreature);
                                    if (c != null)
                                        c.followAbstractCreature = creature.abstractCreature;
                                    grabbed.Die();
                                    grabbed.Destroy();
                                    creature.LoseAllGrasps();
                                    dest = start;
                                }
                                else{
                                    // Without controlondeath, the controller's link is cleared and
                                    // its deathchances set to 0 before it dies. Then the host's
                                    // controller is cleared and the host dies and is destroyed.
                                    var ctrler =  grabbed.vars().controller;
                                    ctrler.vars().clearControlled();
                                    ctrler.vars().deathchances = 0;
                                    ctrler.Die();
                                    grabbed.vars().clearController();
                                    grabbed.Die();
                                    grabbed.Destroy();
                                    creature.LoseAllGrasps();
                                }
                            }
                            else if (grabbed.abstractCreature.creatureTemplate.type == CreatureTemplate.Type.Slugcat && grabbed is Player && !grabbed.dead && isParasite(grabbed as Player)) {
                                if(controlondeath){
                                    creature.vars().controldelay = 10;
                                    grabbed.vars().setControlled(creature);
                                    var c = GetMyCameraOrUnused(creature.abstractCreature);
                                    if (c != null)
                                        c.followAbstractCreature = creature.abstractCreature;
                                    creature.LoseAllGrasps();
                                    grabbed.LoseAllGrasps();
                                    grabbed.RemoveFromRoom();
                                    grabbed.abstractCreature.Room.RemoveEntity(grabbed.abstractCreature);
                                    dest = start;
                                }
                                else{
                                    grabbed.vars().deathchances = 0;
                                    grabbed.Die();
                                }
                                }
                            }
                        }
                    }
                }
                orig(self,creature, type, start, dest);
            }

        }
        /// <summary>
        /// A player who is parasitizing has the food credited through CreatureConsumed to the host
        /// they control, and the game's eating does not run. A parasite that is not parasitizing is
        /// stunned for 60 ticks instead of eating. All other players eat normally.
        /// </summary>
        public static void PlayerObjectEaten(On.Player.orig_ObjectEaten orig, Player self, IPlayerEdible edible){
            
            if(isParasitizing(self)){
                CreatureConsumed(self.vars().controlling, (edible as PhysicalObject), self);
            }
            else if(isParasite(self)){
                self.Stun(60);
            }
            else orig(self, edible);
        }
        /// <summary>
        /// The game's safari input update never runs for parasite-controlled creatures. Every other
        /// creature gets it.
        /// </summary>
        public static void SafariControlInputUpdate(On.Creature.orig_SafariControlInputUpdate orig, Creature self, int playerIndex)
        {
            if(isParasiteControlled(self)){}
            else orig(self,playerIndex);
        }

        public static void DropCarriedObject(On.AbstractCreature.orig_DropCarriedObject orig, AbstractCreature self, int graspIndex){
            // When an uncontrolled creature is in its den, meat from creatures it has gripped is
            // added to storedFood before dropping.
            if(!isParasiteControlled(self) && self.InDen){
                foreach (var item in self.stuckObjects){
                    // Only creature grip sticks whose B side is an abstract creature count. Their
                    // meatLeft values are summed, so two held creatures with 3 and 2 meat add 5 to
                    // storedFood.
                    if(item is AbstractPhysicalObject.CreatureGripStick && item.B is AbstractCreature){
                    self.vars().storedFood += (item.B as AbstractCreature).state.meatLeft;
                    }
                }
            }
            orig(self, graspIndex);
        }
        /// <summary>
        /// After the game pulls the creature into a shortcut, every swallowed object is marked for
        /// deletion and the list is emptied.
        /// </summary>
        public static void SuckedIntoShortCut(On.Creature.orig_SuckedIntoShortCut orig, Creature self, IntVector2 entrancePos, bool carriedByOther){
            
            orig(self,entrancePos,carriedByOther);
            if(self.vars().swallowedObjects.Count != 0){
            // Walking backwards keeps RemoveAt from skipping entries.
            for (int i = self.vars().swallowedObjects.Count - 1; i >= 0; i--){
                self.vars().swallowedObjects[i].obj.slatedForDeletetion = true;
                self.vars().swallowedObjects.RemoveAt(i);
            }
            }


        }

        private static class u
        {
            public static Action<MoreSlugcats.StowawayBug, bool> ax;
        }

        /// <summary>
        /// Applies the controller's input to a controlled host each tick. It tracks idle input,
        /// shows the burst tutorial, and handles lizard fighting stance, eating (held edibles or
        /// carcasses, paced by pckpheld) and the burst combo. Nothing happens unless
        /// inputWithoutDiagonals has a value and the host is controlled.
        /// </summary>
        public static void ControlInputUpdate(Creature self){
                bool iscontrolled = isParasiteControlled(self.abstractCreature);
                if(self.inputWithoutDiagonals.HasValue){
                    var variables = self.vars();
                    if(iscontrolled){
                    var input = variables.controller.input[0];

                        // The counter grows on each tick without direction, jump, throw or
                        // pick-up, and resets on any of them. Map input is not counted.
                        if (input.x == 0 && input.y == 0 && !input.jmp && !input.thrw && !input.pckp) {
                            variables.controller.touchedNoInputCounter++;
                            }
                            else {
                            variables.controller.touchedNoInputCounter = 0;
                            }

                        // Shown at most once per save in story mode, the first time the
                        // controller's food reaches foodToHibernate. The flag is stored in the
                        // death-persistent save data.
                        if(variables.controller.FoodInStomach >= variables.controller.slugcatStats.foodToHibernate && self.room.game.IsStorySession && !self.room.game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages.Contains(ParasiteBurstTutorial)){
                            PlyTutorialMessage("Hold Jump, Map and Pick up at the same time to burst out of your current creature",80,350);
                            self.room.game.GetStorySession.saveState.deathPersistentSaveData.SetTutorialValue(ParasiteBurstTutorial,true);
                        }
                        if(self is Lizard){
                            var lizard = self as Lizard;
                            // Holding Map puts a lizard host into fighting stance on every tick it
                            // is held.
                            if(input.mp){
                                lizard.EnterAnimation(Lizard.Animation.FightingStance,false);
                            }
                        }
                        if(self.Template.grasps > 0 && self.grasps != null){
                            Creature.Grasp grasp;
                            // Centipedes use grasp 0 or 1 depending on bodyDirection. Other hosts
                            // always use grasp 0.
                            if(self is Centipede){
                                var centipede = self as Centipede;
                                grasp = self.grasps[centipede.bodyDirection ? 0 : 1];
                            }
                            else{
                                grasp = self.grasps[0];
                            }
                            if(variables.pckpheld > 0 && grasp != null  && CanEatEdible(self, grasp.grabbed)) {
                            // A bite happens only once pckpheld exceeds 60. Afterwards the counter
                            // is set back to 45, below that threshold, which spaces out later
                            // bites.
                            if(variables.pckpheld > 60){
                            var obj = grasp.grabbed as IPlayerEdible;
                            //Feed to self
                            if(self is Scavenger){
                                var g = self.graphicsModule as ScavengerGraphics;
                                self.bodyChunks[2].vel += Custom.DirVec(self.bodyChunks[2].pos, (obj as PhysicalObject).firstChunk.pos) * 2f;
                                if(g != null){
                                    g.hands[0].pos = g.drawPositions[g.headDrawPos, 1];
							        g.hands[0].mode = Limb.Mode.Dangle;
                                }
                            }

                            // The camera briefly follows the controller, and the controller is
                            // given the host's room, so BitByPlayer sees the parasite player as
                            // the eater. Both are restored afterwards, and exceptions from the
                            // bite are dropped so the restore still happens.
                            bool cameraOnHost = game.cameras[0].followAbstractCreature == self.abstractCreature;
                            variables.controller.room = self.room;
                            if(cameraOnHost){
                                game.cameras[0].followAbstractCreature = variables.controller.abstractCreature;
                            }
                            try{
                            obj.BitByPlayer(variables.fakegrasp.SimulateGrasp(variables.controller,obj as PhysicalObject),true);
                            }
                            catch{}
                            if(cameraOnHost){
                                game.cameras[0].followAbstractCreature = self.abstractCreature;
                            }
                            variables.controller.room = null;
                            variables.pckpheld = 45;
                            }

                        }
                        else if(CanEatMeatOutsideOfDen(self) && variables.pckpheld > 0 && grasp != null && grasp.grabbed is Creature && creatureDeadOrDying(grasp.grabbed as Creature) && (grasp.grabbed as Creature).Template.meatPoints > 0 ){
                            if(variables.pckpheld > 20 ){
                            var prey = grasp.grabbed as Creature;
                            self.mainBodyChunk.vel += Custom.RNV()*(self is Scavenger ? 1.35f : 2f);

                            if(self is Scavenger){
                                self.bodyChunks[2].vel += Custom.DirVec(self.bodyChunks[2].pos, prey.mainBodyChunk.pos) * 3f;
                                grasp.grabbedChunk.vel += Custom.RNV()*1.5f;
                            }
                            if(self is MirosBird){
                                (self as MirosBird).Head.vel += Custom.RNV()*30f;
                            }
                            if(self is Vulture){
                                (self as Vulture).Head().vel += Custom.RNV()*30f;
                            }
                            if(self is Centipede){
                                // mid is half the chunk count. With 10 chunks, mid is 5. If
                                // bodyDirection is false, chunks 5 to 9 shake with weights 0 to
                                // 0.8 (times 4). Otherwise chunks 5 down to 0 shake with weights 1
                                // up to 2.
                                float mid = self.bodyChunks.Length / 2f;
                                if(!(self as Centipede).bodyDirection){
                                    for (int i2 = UnityEngine.Mathf.CeilToInt(mid); i2 < self.bodyChunks.Length; i2++){
                                        self.bodyChunks[i2].vel += Custom.RNV()*4f*(i2-mid)/mid;
                                    }
                                }
                                else{
                                    for (int i2 = UnityEngine.Mathf.FloorToInt(mid); i2 >= 0; i2--){
                                        self.bodyChunks[i2].vel += Custom.RNV()*4f*(1-(i2-mid)/mid);
                                    }
                                }
                            }

                            if(variables.pckpheld > 40){

                            // canKeepEating is true while meat is left and the host can still benefit:
                            // it has no HealthState, or its health is below 1.
                            bool canKeepEating = prey.State.meatLeft > 0 && ((!(self.State is HealthState))||(self.State is HealthState && (self.State as HealthState).health < 1f));
                            // stopEating is true when eating should stop: the prey is dead and either
                            // has no meat left, or (without bellyPlus) both the player's stomach
                            // and the host's food are full.
                            bool stopEating = prey.dead && ((prey.State.meatLeft <= 0 || (!bellyPlus && variables.controller.FoodInStomach >= variables.controller.MaxFoodInStomach && !(variables.food < variables.maxFood) )));
                            // Checked only when pckpheld is a multiple of 60. The grip is released
                            // once eating should stop. The prey is swallowed whole only by a
                            // non-centipede host, in a den room or arena, and only if the prey has
                            // no meat and is smaller than the host in both radius and mass. In a
                            // den room this also adds 1.5 times the nutrition value.
                            if(variables.pckpheld % 60 == 0 && stopEating && !canKeepEating){
                                variables.pckpheld = 0;
                                self.ReleaseGrasp(grasp.graspUsed);
                                
                                if(!(self is Centipede) && prey.State.meatLeft <= 0 && (self.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom || arenasession) && prey.RadiusFromChunkConnections() < self.RadiusFromChunkConnections() && prey.TotalMass < self.TotalMass){
                                    variables.Swallow(prey);
                                    

                                    if(self.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom) AddFood(self, variables.controller, 1.5f * getCreatureNutrition(self, null));

                                    if(self is MirosBird){
                                        (self as MirosBird).Head.vel *= 0.15f;
                                    }
                                    if(self is Vulture){
                                        (self as Vulture).Head().vel *= 0.15f;
                                    }


                                }
                                else{ self.room.PlaySound(SoundID.Slugcat_Throw_Creature, self.mainBodyChunk, false, 1f, 1f);}

                            }
                                // Runs every 15 ticks, when pckpheld modulo 15 is 3. A prey that
                                // is still alive is only killed, tagged to the host and dropped,
                                // and the method returns, so eating starts on a later tick.
                                if(variables.pckpheld % 15 == 3 && (!stopEating | canKeepEating) ){
                                    if(!prey.dead){
                                        prey.SetKillTag(self.abstractCreature);
                                        prey.Die();
                                        self.room.PlaySound(SoundID.Drop_Bug_Grab_Creature, self.mainBodyChunk, false, 1f, 1f);
                                        if(self is Vulture){
                                            (self as Vulture).Head().vel += Custom.RNV()*30f;
                                        }
                                        else if(self is MirosBird){
                                            (self as MirosBird).Head.vel += Custom.RNV()*30f;
                                        }
                                        else self.mainBodyChunk.vel += Custom.RNV()*25f;
                                        self.ReleaseGrasp(grasp.graspUsed);
                                        return;
                                    }

                                        // A non-scavenger host triggers a reveal when it would
                                        // neither eat nor attack this prey. A scavenger host
                                        // triggers it only when the prey is a scavenger.
                                        if(!(self is Scavenger) ? (self.Template.CreatureRelationship(prey).type != eats && self.Template.CreatureRelationship(prey).type != attacks) : prey is Scavenger) self.vars().ParasiticReveal(self,self.room, 0.415f);

                                        CreatureConsumed(self, prey, variables.controller, true);
                                        
                                        // Random.Range(0, 3) gives 0 to 2, and the loop runs down
                                        // to 0 inclusive, so 1 to 3 drips are added.
                                        for (int i2 = UnityEngine.Random.Range(0, 3); i2 >= 0; i2--){
                                                self.room.AddObject(new WaterDrip(prey.mainBodyChunk.pos, Custom.RNV() * 4f, false));
                                            }
                                }
                            }
                            if(variables.pckpheld % 15 == 3){
							    // Uses the second meat sound once pckpheld passes 40, and the
							    // first before that.
							    self.room.PlaySound((variables.pckpheld > 40 )? SoundID.Slugcat_Eat_Meat_B : SoundID.Slugcat_Eat_Meat_A, self.mainBodyChunk);
                                }
                            
                            }
                        }
                        }
                    // Holding Map, Pick up and Jump together with no creature lock builds
                    // bursttime until the parasite bursts out. Letting go of the combo resets
                    // bursttime to 0.
                    if(input.mp && input.pckp && input.jmp && !hasCreatureLock()){


                        // The fast burst is used when the controller is fed to foodToHibernate or
                        // sick, or when the host can be forced. Drips per tick are bursttime/120
                        // by integer division: none below 120, one from 120, two from 240.
                        if(!(variables.controller.FoodInStomach < variables.controller.slugcatStats.foodToHibernate && !variables.sick) || self.canForceParasitize()){
                            try{
                            for (int i2 = 0; i2 < variables.bursttime/120; i2++){
                            if(!bloodMod)self.room.AddObject(new EggBugEgg.LiquidDrip(self.mainBodyChunk.pos, Custom.RNV() * UnityEngine.Mathf.Lerp(4f, 16f, UnityEngine.Random.value), self.ShortCutColor()));
                            else Bleed(self.room, self, Custom.RNV() * UnityEngine.Mathf.Lerp(4f, 16f, UnityEngine.Random.value));
                            }
                            }
                            catch{}
                            // bursttime rises by 3 while the host is grabbed and by 1 otherwise.
                            // Passing 240 therefore takes about 81 ticks when grabbed and 241 when
                            // free.
                            variables.bursttime+= self.isGrabbed(true) ? 3 : 1;
                            foreach(var j in self.bodyChunks){
                                // Every chunk except the main one is shaken, with more force as
                                // bursttime grows. Centipedes shake all chunks.
                                if(j == self.mainBodyChunk && !(self is Centipede)){continue;}
                                j.vel += Custom.RNV()*(variables.bursttime/240f)*3f;
                            }
                            self.Stun(80);
                            if(variables.bursttime > 240){
                                self.abstractCreature.Burst(false);
                                // The host dies after the burst unless it can be forced. A forced
                                // host survives but is stunned, bitten for 2.5 damage, made to
                                // spasm, and marked as knowing about the parasite.
                                if(!self.canForceParasitize())self.Die();
                                else{
                                    self.Stun(240);
                                    self.Violence(null, null, self.mainBodyChunk, null, Creature.DamageType.Bite, 2.5f, 0f);
                                    self.room.AddObject(new CreatureSpasmer(self,false,240));
                                    variables.knowsAboutParasite = true;
                                }
                            }
                        }
                        else{
                            // The slow burst only proceeds while the host has no HealthState or
                            // positive health. It grows by 1 per tick, bursts after 320, and drips
                            // bursttime/200 times.
                            if(!(self.State is HealthState) || (self.State as HealthState).health > 0f){
                            try{
                            for (int i2 = 0; i2 < variables.bursttime/200; i2++){
                            if(!bloodMod)self.room.AddObject(new EggBugEgg.LiquidDrip(self.mainBodyChunk.pos, Custom.RNV() * UnityEngine.Mathf.Lerp(4f, 16f, UnityEngine.Random.value), self.ShortCutColor()));
                            else Bleed(self.room, self, Custom.RNV() * UnityEngine.Mathf.Lerp(4f, 16f, UnityEngine.Random.value));
                            }
                                }
                                catch{}
                            variables.bursttime++; 
                            foreach(var j in self.bodyChunks){
                                if(j == self.mainBodyChunk && !(self is Centipede)){continue;}
                                j.vel += Custom.RNV()*(variables.bursttime/240f)*2.5f;
                            }
                                self.Stun(40);

                            // A slow burst never calls Die here. The host is left stunned, bitten,
                            // spasming and aware of the parasite.
                            if(variables.bursttime > 320){
                                self.abstractCreature.Burst(false);
                                self.Stun(240);
                                    self.Violence(null, null, self.mainBodyChunk, null, Creature.DamageType.Bite, 2.5f, 0f);
                                self.room.AddObject(new CreatureSpasmer(self,false,240));
                                variables.knowsAboutParasite = true;
                            }
                            }
                        }

                    }
                    else{variables.bursttime = 0;}

                }
                }

            }

    }
}
