/*
 * Makes a centipede under parasite control follow player input instead of its AI, and changes how
 * parasite players and controlled centipedes handle shocks, stuns, grabs and hostility. Each
 * public method is a hook that receives the game's original method as orig and either runs its own
 * logic, calls orig, or does both. The methods keep no state of their own; they read and write the
 * centipede's fields and the per-creature data returned by vars(). Act handles movement, flight,
 * shortcut entry and the pickup press that starts a grab. UpdateGrasp then holds, drops, wraps and
 * shocks whatever was grabbed, so the two together form the control loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaRen
{
    static class CentipedeStuff
    {
        public static void CentipedeShock(On.Centipede.orig_Shock orig, Centipede self, PhysicalObject shockObj)
        {
            // The branches exclude each other. A controlled centipede hitting a lighter creature
            // only gets the kill credit, and a creature of equal or greater mass falls through to
            // the parasite-player test. A parasite player being shocked also stuns the centipede
            // with Stun(50). In every case the original shock still runs afterwards, so the kill
            // tag is already set when it does.
            bool isParasite = Main.isParasiteControlled(self);
            if (isParasite && shockObj is Creature && shockObj.TotalMass < self.TotalMass)
            {
                (shockObj as Creature).SetKillTag(self.abstractCreature);
            }
            else if (shockObj is Player && Main.isParasite(shockObj as Player))
            {
                (shockObj as Player).SetKillTag(self.abstractCreature);
                self.Stun(50);
            }
            orig.Invoke(self, shockObj);
        }

        public static void CentipedeStun(On.Centipede.orig_Stun orig, Centipede self, int st)
        {
            // This reduces to: the centipede is controlled, st is at most 15, and the kill tag is
            // null, a Slugcat, a Scavenger or an elite scavenger. Then the stun is only raised to
            // st and orig is skipped. For st 10, a current stun of 20 stays 20 and a stun of 0
            // becomes 10. Larger stuns, or stuns under any other kill tag, go through orig
            // unchanged.
            if (Main.isParasiteControlled(self) && st <= 15 && (!(self.killTag != null && self.killTag.creatureTemplate.type != CreatureTemplate.Type.Slugcat && self.killTag.creatureTemplate.type != CreatureTemplate.Type.Scavenger) || self.killTag.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.ScavengerElite))
            {
                self.stun = UnityEngine.Mathf.Max(self.stun, st);
            }
            else orig.Invoke(self, st);
        }

        public static float CentipedeGenerateSize(On.Centipede.orig_GenerateSize orig, AbstractCreature abstrCrit)
        {
            float size = 0;
            // If vars() gives null for this creature, nothing is added; otherwise centipedeAddSize
            // is added to whatever size the original method returns.
            if (abstrCrit.vars() != null)
            {
                size = abstrCrit.vars().centipedeAddSize;
            }
            return orig.Invoke(abstrCrit) + size;
        }

        public static CreatureTemplate.Relationship CentiOverrideDynamicRelationship(On.CentipedeAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, CentipedeAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            // This applies only in Expedition mode and only when the creature being related to is
            // itself parasite-controlled. Then a centipede that is the pursuer of any pursued
            // burden tracker attacks it at full intensity; every other case keeps the original
            // relationship.
            if (ModManager.Expedition && Main.game.rainWorld.ExpeditionMode && Main.isParasiteControlled(dRelation.trackerRep.representedCreature))
            {
                foreach (Expedition.ExpeditionGame.BurdenTracker tracker in Expedition.ExpeditionGame.burdenTrackers)
                {
                    if (tracker is Expedition.ExpeditionGame.PursuedTracker && (tracker as Expedition.ExpeditionGame.PursuedTracker).pursuer != null && (tracker as Expedition.ExpeditionGame.PursuedTracker).pursuer == self.creature)
                    {
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 1f);
                    }
                }
            }
            return orig.Invoke(self, dRelation);
        }

        public static bool CentipedeAIDoIWantToShockCreature(On.CentipedeAI.orig_DoIWantToShockCreature orig, CentipedeAI self, AbstractCreature critter)
        {
            // A controlled centipede never chooses a shock target through its AI; its controlled
            // shock is the one UpdateGrasp triggers once the wrapping charge is full.
            if (Main.isParasiteControlled(self.creature)) return false;
            else return orig.Invoke(self, critter);
        }

        public static void CentipedeUpdateGrasp(On.Centipede.orig_UpdateGrasp orig, Centipede self, int g)
        {
            if (Main.isParasiteControlled(self))
            {
                // drop is true only on the frame throw changes from released to pressed while
                // pickup is not held and the grasp is occupied, so holding throw does not drop
                // again on later frames.
                bool drop = self.grasps[g] != null && self.inputWithDiagonals.HasValue && !self.inputWithDiagonals.Value.pckp && self.inputWithDiagonals.Value.thrw && !self.lastInputWithDiagonals.Value.thrw;
                // A stun above 10 or death releases the grasp without any drop event. Only a
                // deliberate drop reports the item to the social recognizer and the per-creature
                // drop handler, and droppedObject is taken before ReleaseGrasp runs so both still
                // receive the item.
                if ((self.stun > 10 || self.dead) || drop)
                {
                    PhysicalObject droppedObject = drop ? self.grasps[g].grabbed : null;
                    self.ReleaseGrasp(g);
                    if (drop)
                    {
                        self.room.socialEventRecognizer.CreaturePutItemOnGround(droppedObject, self.vars().controller);
                        self.vars().ParasiticDroppedItem(self, self.room, droppedObject);
                    }
                }
                else
                {
                    // Grasp 0 is held by the first body chunk and grasp 1 by the last, the same
                    // mapping Act uses when it grabs.
                    BodyChunk bodyChunk = self.bodyChunks[g == 0 ? 0 : self.bodyChunks.Length - 1];
                    float dist = UnityEngine.Vector2.Distance(bodyChunk.pos, self.grasps[g].grabbedChunk.pos);
                    // Beyond 50 pixels plus the held chunk's radius the hold breaks; a chunk of
                    // radius 10 is released once it is more than 60 away.
                    if (dist > 50f + self.grasps[g].grabbedChunk.rad)
                    {
                        self.ReleaseGrasp(g);
                    }
                    else
                    {
                        UnityEngine.Vector2 pullDir = RWCustom.Custom.DirVec(bodyChunk.pos, self.grasps[g].grabbedChunk.pos);
                        float rad = self.grasps[g].grabbedChunk.rad;
                        float damping = 0.95f;
                        // The correction is split by mass: with a grabbed mass of 1 and a body
                        // mass of 3, massRatio is 0.25, so the centipede end moves a quarter of the
                        // offset and the object three quarters, both damped by 0.95.
                        float massRatio = self.grasps[g].grabbedChunk.mass / (self.grasps[g].grabbedChunk.mass + bodyChunk.mass);
                        // With dist 30 and rad 10 the factor rad - dist is -20, so the end moves
                        // along pullDir toward the object and the object moves back toward the
                        // end. The pair is pulled together until dist reaches rad, and pushed
                        // apart if dist falls below rad. Velocity gets the same change as
                        // position.
                        bodyChunk.pos -= (rad - dist) * pullDir * massRatio * damping;
                        bodyChunk.vel -= (rad - dist) * pullDir * massRatio * damping;
                        self.grasps[g].grabbedChunk.pos += (rad - dist) * pullDir * (1f - massRatio) * damping;
                        self.grasps[g].grabbedChunk.vel += (rad - dist) * pullDir * (1f - massRatio) * damping;
                        // When the other grasp is free and pickup is held, the opposite end wraps
                        // around the same object. The first of the object's chunks within both
                        // radii plus 10 pixels of that end is pulled the same way, and the break
                        // limits this to one chunk per frame.
                        if (self.grasps[1 - g] == null && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.pckp)
                        {
                            BodyChunk otherEnd = self.bodyChunks[(g != 0) ? 0 : self.bodyChunks.Length - 1];
                            for (int m = 0; m < self.grasps[g].grabbed.bodyChunks.Length; m++)
                            {
                                if (RWCustom.Custom.DistLess(otherEnd.pos, self.grasps[g].grabbed.bodyChunks[m].pos, otherEnd.rad + self.grasps[g].grabbed.bodyChunks[m].rad + 10f))
                                {
                                    BodyChunk wrapChunk = self.grasps[g].grabbed.bodyChunks[m];
                                    pullDir = RWCustom.Custom.DirVec(otherEnd.pos, wrapChunk.pos);
                                    rad = wrapChunk.rad;
                                    damping = 0.95f;
                                    massRatio = wrapChunk.mass / (wrapChunk.mass + otherEnd.mass);
                                    otherEnd.pos -= (rad - dist) * pullDir * massRatio * damping;
                                    otherEnd.vel -= (rad - dist) * pullDir * massRatio * damping;
                                    wrapChunk.pos += (rad - dist) * pullDir * (1f - massRatio) * damping;
                                    wrapChunk.vel += (rad - dist) * pullDir * (1f - massRatio) * damping;
                                    // Each wrapped frame adds 1 / Lerp(100, 5, size) to the
                                    // charge, with size clamped to 0..1 by Lerp. Size 0 needs 100
                                    // frames, size 1 needs 5, and size 0.5 gives 1/52.5, needing
                                    // 53 frames. When the charge reaches 1, the held object is
                                    // shocked, the charge resets and the method returns.
                                    self.shockCharge += 1f / UnityEngine.Mathf.Lerp(100f, 5f, self.size);
                                    if (self.shockCharge >= 1f)
                                    {
                                        self.Shock(self.grasps[g].grabbed);
                                        self.shockCharge = 0f;
                                        return;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else orig.Invoke(self, g);
        }
        public static void CentipedeAct(On.Centipede.orig_Act orig, Centipede self)
        {
            // The controlled path runs only when the centipede is parasite-controlled,
            // safari-controlled and has both current and previous input; otherwise the original
            // Act does everything.
            if (!(Main.isParasiteControlled(self) && self.safariControlled && self.inputWithDiagonals.HasValue) || !self.lastInputWithDiagonals.HasValue)
            {
                orig.Invoke(self);
                return;
            }
            // Swimming aquatic centipedes keep the fly counter full, which keeps them on the Fly
            // branch further down.
            if (self.AquacentiSwim)
            {
                self.flyModeCounter = 100;
            }
            if (self.Centiwing)
            {
                // flyModeCounter rises by one while the centipede wants to fly and falls by one
                // otherwise, staying within 0..100. Flight switches on only once the counter is
                // already 100 and switches off only once it is below 90, so a brief change of
                // wantToFly does not toggle flying.
                if (self.wantToFly)
                {
                    if (self.flyModeCounter == 100)
                    {
                        self.flying = true;
                    }
                    self.flyModeCounter = UnityEngine.Mathf.Min(100, self.flyModeCounter + 1);
                }
                else
                {
                    if (self.flyModeCounter < 90)
                    {
                        self.flying = false;
                    }
                    self.flyModeCounter = UnityEngine.Mathf.Max(0, self.flyModeCounter - 1);
                }
                // The wing target follows the counter: 80 or less gives 0, 90 gives 0.5 and 100
                // gives 1. Each frame, wingsStartedUp first steps 0.025 toward the target, then
                // closes 5% of the remaining gap. From 0.2 toward 0.5 that gives 0.225, then
                // 0.23875.
                float target = UnityEngine.Mathf.InverseLerp(80f, 100f, self.flyModeCounter);
                if (self.wingsStartedUp < target)
                {
                    self.wingsStartedUp = UnityEngine.Mathf.Min(1f, self.wingsStartedUp + 0.025f);
                }
                else
                {
                    self.wingsStartedUp = UnityEngine.Mathf.Max(0f, self.wingsStartedUp - 0.025f);
                }
                self.wingsStartedUp = UnityEngine.Mathf.Lerp(self.wingsStartedUp, target, 0.05f);
                // An abstract y below -10 means the centipede has fallen out of the level. Flight
                // is forced fully on and every chunk gets upward velocity. If it is also more than
                // 10 past either side, every chunk gets sideways velocity back toward the room.
                // The move target becomes the room centre. outsideLevel is cleared as soon as the
                // centipede is back above that line.
                if (self.abstractCreature.pos.y < -10)
                {
                    self.flyModeCounter = 100;
                    self.wantToFly = true;
                    self.flying = true;
                    self.wingsStartedUp = 1f;
                    for (int i = 0; i < self.bodyChunks.Length; i++)
                    {
                        self.bodyChunks[i].vel.y += 3f;
                    }
                    if (self.abstractCreature.pos.x < -10f)
                    {
                        for (int j = 0; j < self.bodyChunks.Length; j++)
                        {
                            self.bodyChunks[j].vel.x += 2f;
                        }
                    }
                    else if (self.abstractCreature.pos.x > self.room.TileWidth + 10)
                    {
                        for (int k = 0; k < self.bodyChunks.Length; k++)
                        {
                            self.bodyChunks[k].vel.x -= 2f;
                        }
                    }
                    self.moveToPos = new UnityEngine.Vector2(self.room.PixelWidth / 2f, self.room.PixelHeight / 2f);
                    self.outsideLevel = true;
                }
                else
                {
                    self.outsideLevel = false;
                }
            }
            if (self.directionChangeBlock > 0)
            {
                // While a direction change is blocked, the block only counts down on frames the
                // centipede is moving.
                self.directionChangeBlock -= ((!self.moving) ? 0 : 1);
            }
            else if (!self.flying && !self.safariControlled)
            {
                if ((self.AI.pathFinder as CentipedePather).TileClosestToGoal(self.room.GetWorldCoordinate(self.bodyChunks[self.bodyDirection ? (self.bodyChunks.Length - 1) : 0].pos), self.room.GetWorldCoordinate(self.bodyChunks[self.bodyDirection ? 0 : (self.bodyChunks.Length - 1)].pos)))
                {
                    self.changeDirCounter++;
                    bool inOpenSpace = self.room.aimap.getTerrainProximity(self.bodyChunks[self.bodyDirection ? 0 : (self.bodyChunks.Length - 1)].pos) > 1 || self.room.aimap.getTerrainProximity(self.bodyChunks[self.bodyDirection ? (self.bodyChunks.Length - 1) : 0].pos) > 1;
                    if (self.changeDirCounter > ((!self.Centiwing) ? ((!inOpenSpace) ? 2 : 10) : (inOpenSpace ? 40 : 10)))
                    {
                        self.bodyDirection = !self.bodyDirection;
                        self.directionChangeBlock = 40;
                        self.changeDirCounter = 0;
                    }
                }
                else
                {
                    self.changeDirCounter = 0;
                }
            }
            // The AI still updates on every controlled frame, and its run value sets moving first.
            // Flying or swimming then forces moving on, and under safari control moving finally
            // depends only on whether a direction is held.
            self.AI.Update();
            self.moving = (self.AI.run > 0f && RWCustom.Custom.ManhattanDistance(self.room.GetWorldCoordinate(self.HeadChunk.pos), self.AI.pathFinder.GetDestination) > 2);
            if (self.flying || self.AquacentiSwim)
            {
                self.moving = true;
            }
            if (self.safariControlled)
            {
                self.moving = false;
                if (self.inputWithoutDiagonals.HasValue && (self.inputWithoutDiagonals.Value.x != 0 || self.inputWithoutDiagonals.Value.y != 0))
                {
                    self.moving = true;
                }
            }
            if (self.moving)
            {
                // The pather's next step from the head is used unless the controlled centipede may
                // not take that connection type. In that case a straight connection is built from
                // the main chunk along the input, Max(80, size * 240) pixels long: 120 for size
                // 0.5, and 80 for any size up to one third. It becomes a shortcut connection when
                // the main chunk sits on a shortcut entrance, so pushing into a hole can still
                // enter it.
                MovementConnection movementConnection = (self.AI.pathFinder as StandardPather).FollowPath(self.room.GetWorldCoordinate(self.HeadChunk.pos), true);
                if (self.safariControlled && !self.AllowableControlledAIOverride(movementConnection.type) && self.inputWithoutDiagonals.HasValue)
                {
                    MovementConnection.MovementType movementType = MovementConnection.MovementType.Standard;
                    if (self.room.GetTile(self.mainBodyChunk.pos).Terrain == Room.Tile.TerrainType.ShortcutEntrance)
                    {
                        movementType = MovementConnection.MovementType.ShortCut;
                    }
                    if (self.inputWithoutDiagonals.Value.x != 0 || self.inputWithoutDiagonals.Value.y != 0)
                    {
                        movementConnection = new MovementConnection(movementType, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new UnityEngine.Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y) * UnityEngine.Mathf.Max(80f, self.size * 240f)), 2);
                    }
                    // Jump flips which end leads, only on the frame it is first pressed.
                    if (self.inputWithoutDiagonals.Value.jmp && !self.lastInputWithoutDiagonals.Value.jmp)
                    {
                        self.bodyDirection = !self.bodyDirection;
                    }
                    // Ниже код проходке сквозь полы
                    if (self.inputWithoutDiagonals.Value.y < 0)
                    {
                        self.GoThroughFloors = true;
                    }
                    else
                    {
                        self.GoThroughFloors = false;
                    }
                }
                self.moving = true;
                // The shortcut is entered only when all of these hold: the delay has run out, the
                // connection is a shortcut or NPC transport, and the input points opposite to the
                // entrance hole's direction, that is, into the hole. Every path through this
                // branch returns, so Fly, Crawl and the grab check are skipped that frame.
                if (self.shortcutDelay < 1 && (movementConnection.type == MovementConnection.MovementType.ShortCut || movementConnection.type == MovementConnection.MovementType.NPCTransportation) && self.inputWithDiagonals.Value.AnyDirectionalInput && self.room.ShorcutEntranceHoleDirection(movementConnection.StartTile) == new RWCustom.IntVector2(-self.inputWithDiagonals.Value.x, -self.inputWithDiagonals.Value.y))
                {
                    self.enteringShortCut = new RWCustom.IntVector2?(movementConnection.StartTile);
                    if (self.safariControlled)
                    {
                        // Under control, entering an NPC transport sends the centipede to a
                        // randomly shuffled other transport entrance in the room, or to the
                        // connection's own destination if there is no other.
                        bool enteringTransport = false;
                        List<RWCustom.IntVector2> otherTransports = new List<RWCustom.IntVector2>();
                        for (int l = 0; l < self.room.shortcuts.Length; l++)
                        {
                            if (self.room.shortcuts[l].shortCutType == ShortcutData.Type.NPCTransportation && self.room.shortcuts[l].StartTile != movementConnection.StartTile)
                            {
                                otherTransports.Add(self.room.shortcuts[l].StartTile);
                            }
                            if (self.room.shortcuts[l].shortCutType == ShortcutData.Type.NPCTransportation && self.room.shortcuts[l].StartTile == movementConnection.StartTile)
                            {
                                enteringTransport = true;
                            }
                        }
                        if (enteringTransport)
                        {
                            if (otherTransports.Count > 0)
                            {
                                RXRandom.Shuffle(otherTransports);
                                self.NPCTransportationDestination = self.room.GetWorldCoordinate(otherTransports[0]);
                                return;
                            }
                            self.NPCTransportationDestination = movementConnection.destinationCoord;
                            return;
                        }
                    }
                    else if (movementConnection.type == MovementConnection.MovementType.NPCTransportation)
                    {
                        self.NPCTransportationDestination = movementConnection.destinationCoord;
                    }
                    return;
                }
                else
                {
                    if (movementConnection.destinationCoord.TileDefined)
                    {
                        // Moving to a lower tile lets the centipede pass through floors,
                        // overriding the value set from input above. moveToPos is nudged by 5
                        // times the sit-surface value: vertically for horizontal steps and
                        // horizontally for vertical steps.
                        self.GoThroughFloors = (movementConnection.DestTile.y < movementConnection.StartTile.y);
                        self.moveToPos = self.room.MiddleOfTile(movementConnection.DestTile);
                        if (movementConnection.DestTile.x != movementConnection.StartTile.x)
                        {
                            self.moveToPos.y += self.VerticalSitSurface(self.moveToPos) * 5f;
                        }
                        if (movementConnection.DestTile.y != movementConnection.StartTile.y)
                        {
                            self.moveToPos.x += self.HorizontalSitSurface(self.moveToPos) * 5f;
                        }
                        // For winged and aquatic centipedes, a destination they would rather not
                        // climb to holds them still until flying starts. wantToFly is set from the
                        // same test further down, so the counter can build up meanwhile.
                        if (self.Centiwing || self.AquaCenti)
                        {
                            if (!self.RatherClimbThanFly(movementConnection.DestTile) && !self.flying)
                            {
                                self.moving = false;
                            }
                            if (!self.safariControlled && self.flying && self.AI.pathFinder.GetDestination.room == self.room.abstractRoom.index && self.AI.pathFinder.GetDestination.TileDefined && self.room.VisualContact(self.HeadChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)))
                            {
                                self.moveToPos = self.room.MiddleOfTile(self.AI.pathFinder.GetDestination);
                            }
                            else
                            {
                                MovementConnection lookahead = movementConnection;
                                bool flyTileAhead = false;
                                // Under safari control the lookahead checks only the current
                                // connection, once; if that tile is visible and the centipede is
                                // flying, moveToPos goes to its destination tile.
                                for (int n = 0; n < 10; n++)
                                {
                                    if (self.safariControlled)
                                    {
                                        lookahead = movementConnection;
                                        if (n > 0)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        lookahead = (self.AI.pathFinder as StandardPather).FollowPath(lookahead.destinationCoord, false);
                                    }
                                    if (lookahead.destinationCoord == self.AI.pathFinder.GetDestination)
                                    {
                                        break;
                                    }
                                    if (lookahead.destinationCoord.TileDefined && self.room.VisualContact(self.HeadChunk.pos, self.room.MiddleOfTile(lookahead.destinationCoord)))
                                    {
                                        if (self.flying)
                                        {
                                            self.moveToPos = self.room.MiddleOfTile(lookahead.DestTile);
                                        }
                                        else if (!flyTileAhead && !self.RatherClimbThanFly(lookahead.DestTile))
                                        {
                                            flyTileAhead = true;
                                        }
                                    }
                                }
                                // wantToFly is raised for a tile the centipede would rather not
                                // climb to and dropped when it is flying toward one it would
                                // rather climb; otherwise it stays as it was.
                                if (!self.flying && !self.RatherClimbThanFly(movementConnection.DestTile))
                                {
                                    self.wantToFly = true;
                                }
                                else if (self.flying && self.RatherClimbThanFly(movementConnection.DestTile))
                                {
                                    self.wantToFly = false;
                                }
                            }
                        }
                    }
                    self.noFollowConCounter = 0;
                }
            }
            // A pending shortcut entry is cancelled as soon as the input stops pointing into that
            // hole.
            if (self.enteringShortCut.HasValue && !(self.inputWithDiagonals.Value.AnyDirectionalInput && new RWCustom.IntVector2(-self.inputWithDiagonals.Value.x, -self.inputWithDiagonals.Value.y) == self.room.ShorcutEntranceHoleDirection(self.enteringShortCut.Value)))
            {
                self.enteringShortCut = null;
            }
            // When the head is within 3 tiles of a climbable destination in the same room, the
            // centipede stops wanting to fly so the counter can wind down and it lands.
            if (self.flying && self.AI.pathFinder.GetDestination.room == self.room.abstractRoom.index && self.AI.pathFinder.GetDestination.TileDefined && self.RatherClimbThanFly(self.AI.pathFinder.GetDestination.Tile) && self.room.GetTilePosition(self.HeadChunk.pos).FloatDist(self.AI.pathFinder.GetDestination.Tile) < 3f)
            {
                self.wantToFly = false;
            }
            // Flying or swimming uses Fly, with buoyancy set to 0.78 for aquatic centipedes;
            // otherwise the centipede crawls.
            if (self.flying || self.AquacentiSwim)
            {
                if (self.AquaCenti)
                {
                    self.buoyancy = 0.78f;
                }
                self.Fly();
            }
            else
            {
                self.Crawl();
            }
            // Both values decay each frame without going below 0. doubleGrabCharge loses 0.025, so
            // it falls from 1 to 0 in 40 frames, and shockGiveUpCounter loses 2.
            self.doubleGrabCharge = UnityEngine.Mathf.Max(0f, self.doubleGrabCharge - 0.025f);
            self.shockGiveUpCounter = UnityEngine.Mathf.Max(0, self.shockGiveUpCounter - 2);
            // On the frame pickup is pressed, the room's objects are scanned layer by layer. For
            // each object the head end (grasp 0) is tried before the tail end (grasp 1). The first
            // chunk closer than 2.5 times the two radii summed is grabbed non-exclusively; radii
            // of 10 and 8 give 45 pixels. Only that one grab happens, then the method returns.
            if (self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.pckp && !self.lastInputWithDiagonals.Value.pckp)
            {
                for (int k = 0; k < self.room.physicalObjects.Length; k++)
                {
                    for (int l = 0; l < self.room.physicalObjects[k].Count; l++)
                    {
                        PhysicalObject physicalObject = self.room.physicalObjects[k][l];
                        // The centipede's own chunks are skipped so an end cannot grab its own
                        // body.
                        if (physicalObject == self)
                        {
                            continue;
                        }
                        for (int m = 0; m < 2; m++)
                        {
                            BodyChunk bodyChunk = self.bodyChunks[m == 0 ? 0 : (self.bodyChunks.Length - 1)];
                            for (int n = 0; n < physicalObject.bodyChunks.Length; n++)
                            {
                                if (RWCustom.Custom.Dist(physicalObject.bodyChunks[n].pos, bodyChunk.pos) < (physicalObject.bodyChunks[n].rad + bodyChunk.rad) * 2.5f)
                                {
                                    self.room.PlaySound(SoundID.Centipede_Attach, bodyChunk);
                                    self.Grab(physicalObject, m, n, Creature.Grasp.Shareability.NonExclusive);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
