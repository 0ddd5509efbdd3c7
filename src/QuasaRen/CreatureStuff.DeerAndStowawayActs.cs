/*
 * Replaces the game's per-tick behaviour of Deer and StowawayBug with versions driven by player
 * input whenever `Main.isParasiteControlled` reports the creature as controlled, and falls back to
 * the original method otherwise. `DeerAct` follows the deer's own movement logic but swaps
 * path-following for steering from input. `StowawayAct` picks a behaviour state from input and the
 * per-creature `vars()` record, then aims and fires heads toward `vars().aim`. `StowAwayEat`
 * reports finished meals to `Main.CreatureConsumed` before the original eat runs.
 * `StowAwayCanBeGrabbed` adds a grab rule for parasite players, and `ILStowAwayUpdate` patches the
 * bug's Update so controlled bugs run `ParasiticStowawayUpdate` in its place.
 */
using System;
using MonoMod.Cil;
using RWCustom;
using Mono.Cecil.Cil;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QuasaRen;

static partial class CreatureStuff
{
    public static void DeerAct(On.Deer.orig_Act orig, Deer self, bool eu, float support, float forwardPower)
    {
        // Both input snapshots must exist, because the code below reads `inputWithDiagonals.Value`
        // without another check. If either is missing, the original `Act` runs unchanged.
        if (Main.isParasiteControlled(self) && self.inputWithDiagonals != null && self.lastInputWithDiagonals != null)
        {
            // copypasted from the original since it doesn't exactly make them go forwards
            if (ModManager.MMF && MoreSlugcats.MMF.cfgDeerBehavior.Value && self.Submersion > 0.8f) {
                // This upward push only happens with the MMF deer-behaviour option on and the deer
                // more than 80% submerged.
                self.WeightedPush(0, 1, new Vector2(0f, 1f), 0.26f);
            }
            self.AI.Update();
            // The stuck tracker is content to stay put only while the deer is calm and resting or
            // kneeling.
            self.AI.stuckTracker.satisfiedWithThisPosition = (self.violenceReaction < 1 && (self.resting > 0.5f || self.Kneeling));
		if (self.violenceReaction > 0)
		{
			// Maxing the stuck counter during a violence reaction drives `GetUnstuckForce`, which
			// later scales movement and random jitter.
			self.AI.stuckTracker.stuckCounter = self.AI.stuckTracker.maxStuckCounter;
		}
		if (self.eatCounter > 0)
		{
			self.eatCounter--;
			// The meal is dropped when the countdown ends, the object leaves the room, something
			// holds it, or it is 100 or more units away.
			if (self.eatCounter < 1 || self.eatObject.room != self.room || self.eatObject.grabbedBy.Count > 0 || !Custom.DistLess(self.mainBodyChunk.pos, self.eatObject.firstChunk.pos, 100f))
			{
				self.eatObject = null;
			}
			if (self.eatObject != null)
			{
				// `LerpMap` turns the countdown from 80 down to 10 into a push from 0.1 to 1.2.
				// For example, `eatCounter` 45 is halfway, which gives 0.65.
				self.WeightedPush(0, 1, Custom.DirVec(self.mainBodyChunk.pos, self.eatObject.firstChunk.pos), Custom.LerpMap(self.eatCounter, 80f, 10f, 0.1f, 1.2f));
				self.WeightedPush(0, 2, Custom.DirVec(self.mainBodyChunk.pos, self.eatObject.firstChunk.pos), Custom.LerpMap(self.eatCounter, 80f, 10f, 0.1f, 1.2f));
				self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, self.eatObject.firstChunk.pos) * Custom.LerpMap(self.eatCounter, 80f, 10f, 0.1f, 2.75f);
				self.AI.cantEatFromCoordinate = self.room.GetWorldCoordinate(self.eatObject.firstChunk.pos);
				if (Custom.DistLess(self.mainBodyChunk.pos, self.eatObject.firstChunk.pos, self.mainBodyChunk.rad + self.eatObject.firstChunk.rad + 20f))
				{
					self.AI.closeEyesCounter = Mathf.Max(5, self.AI.closeEyesCounter);
					// The object is eased toward a point 14 units below the main chunk. The offset
					// is clamped to 30 and divided by 10, so the target speed is at most 3.
					self.eatObject.firstChunk.vel = Vector2.Lerp(self.eatObject.firstChunk.vel, Vector2.ClampMagnitude(self.mainBodyChunk.pos + new Vector2(0f, -14f) - self.eatObject.firstChunk.pos, 30f) / 10f, 0.8f);
					self.mainBodyChunk.vel += Custom.RNV() * 2.6f;
					// The sound and consumption happen only on the tick the counter equals exactly
					// 50. A puffball is only marked as being eaten, while any other object is
					// destroyed.
					if (self.eatCounter == 50)
					{
						self.room.PlaySound(SoundID.Puffball_Eaten_By_Deer, self.mainBodyChunk);
						if (self.eatObject is PuffBall)
						{
							(self.eatObject as PuffBall).beingEaten = Mathf.Max((self.eatObject as PuffBall).beingEaten, 0.01f);
						}
						else
						{
							self.eatObject.Destroy();
						}
					}
				}
			}
			else
			{
				// The meal was cancelled above, so the countdown is cleared as well.
				self.eatCounter = 0;
			}
		}
		bool edgePush = false;
		// When room changes are allowed, the entry push decays by 0.001 per tick. Otherwise a deer
		// within 10 tiles of either room edge is shoved inward, but only if it has a 400-unit line
		// of sight toward the room interior.
		if (self.AI.AllowMovementBetweenRooms)
		{
			self.enterRoomForcePush = Mathf.Max(0f, self.enterRoomForcePush - 0.001f);
		}
		else if (Mathf.Abs(self.abstractCreature.pos.x) < 10)
		{
			if (self.room.VisualContact(self.mainBodyChunk.pos, self.mainBodyChunk.pos + new Vector2(400f, 0f)))
			{
				if (ModManager.MMF && MoreSlugcats.MMF.cfgDeerBehavior.Value)
				{
					edgePush = true;
					self.flipDir = Mathf.Lerp(self.flipDir, 1f, 0.5f);
					self.AI.restingCounter = 0;
					self.resting = 0f;
					self.moveDirection.x = self.moveDirection.x + 0.01f;
					self.AI.kneelCounter = 0;
					// The shove grows with the square of `enterRoomForcePush`. At the 4.5 cap that
					// gives 4.5² × 2 = 40.5.
					self.moveDirection.x = self.moveDirection.x + Mathf.Pow(self.enterRoomForcePush, 2f) * 2f;
				}
				else
				{
					self.bodyChunks[1].vel.x = self.bodyChunks[1].vel.x + Mathf.Pow(self.enterRoomForcePush, 2f) * 2f;
				}
				// The push rises by 1/180 per tick, so it takes 810 ticks to climb from 0 to the
				// 4.5 cap.
				self.enterRoomForcePush = Mathf.Min(4.5f, self.enterRoomForcePush + 0.0055555557f);
			}
			for (int i = 0; i < self.bodyChunks.Length; i++)
			{
				if (self.bodyChunks[i].ContactPoint.x > 0)
				{
					// A chunk pressed against a wall on the right gets a random 15-unit kick. The
					// branch for the right edge mirrors this for walls on the left.
					self.bodyChunks[i].vel += Custom.DegToVec(-90f * UnityEngine.Random.value) * 15f;
				}
			}
		}
		else if (Mathf.Abs(self.abstractCreature.pos.x - (self.room.TileWidth - 1)) < 10)
		{
			if (self.room.VisualContact(self.mainBodyChunk.pos, self.mainBodyChunk.pos + new Vector2(-400f, 0f)))
			{
				if (ModManager.MMF && MoreSlugcats.MMF.cfgDeerBehavior.Value)
				{
					edgePush = true;
					self.flipDir = Mathf.Lerp(self.flipDir, -1f, 0.5f);
					self.AI.restingCounter = 0;
					self.resting = 0f;
					self.moveDirection.x = self.moveDirection.x - 0.01f;
					self.AI.kneelCounter = 0;
					self.moveDirection.x = self.moveDirection.x - Mathf.Pow(self.enterRoomForcePush, 2f) * 2f;
				}
				else
				{
					self.bodyChunks[1].vel.x = self.bodyChunks[1].vel.x - Mathf.Pow(self.enterRoomForcePush, 2f) * 2f;
				}
				self.enterRoomForcePush = Mathf.Min(4.5f, self.enterRoomForcePush + 0.0055555557f);
			}
			for (int j = 0; j < self.bodyChunks.Length; j++)
			{
				if (self.bodyChunks[j].ContactPoint.x < 0)
				{
					self.bodyChunks[j].vel += Custom.DegToVec(90f * UnityEngine.Random.value) * 15f;
				}
			}
		}
		// `stayStill` needs the deer inside the room bounds and within Manhattan distance 4 of a
		// destination in this room. With the MMF option on, it also needs unstuck force below 0.9
		// and no edge push this tick.
		self.stayStill = (self.room.IsPositionInsideBoundries(self.abstractCreature.pos.Tile) && self.AI.pathFinder.GetEffectualDestination.room == self.room.abstractRoom.index && Custom.ManhattanDistance(self.abstractCreature.pos, self.AI.pathFinder.GetEffectualDestination) < 4) && (!(ModManager.MMF && MoreSlugcats.MMF.cfgDeerBehavior.Value) || (self.GetUnstuckForce < 0.9f && !edgePush));
		bool canRest = false;
		if (self.stayStill && self.AI.pathFinder.DestInRoom)
		{
			canRest = true;
			// The destination tile and the tiles two to the left and right are sampled. Any floor
			// altitude above 5 rules out resting.
			for (int k = -1; k < 2; k++)
			{
				if (self.room.aimap.getAItile(self.AI.pathFinder.GetEffectualDestination.Tile + new IntVector2(k * 2, 0)).floorAltitude > 5)
				{
					canRest = false;
				}
			}
		}
		if (canRest)
		{
			// `resting` climbs to 1 in 60 ticks and drains back to 0 in 160 ticks.
			self.resting = Mathf.Min(1f, self.resting + 0.016666668f);
		}
		else
		{
			self.resting = Mathf.Max(0f, self.resting - 0.00625f);
		}
		if (!self.safariControlled && self.resting >= 0.1f && !self.Kneeling)
		{
			// While resting, the facing is set from the front chunk (0) relative to the rear chunk
			// (4).
			self.flipDir = Mathf.Sign(self.bodyChunks[0].pos.x - self.bodyChunks[4].pos.x);
		}
		if (self.safariControlled)
		{
			self.flipDir = self.lastControlX;
		}
		// Ride height is 15 when not resting and drops steeply with rest. For example, resting 0.5
		// gives 5 + 10 × 0.5⁵ ≈ 5.31.
		self.preferredHeight = 5f + 10f * Mathf.Pow(1f - self.resting, 5f);
		IntVector2 tilePosition = self.room.GetTilePosition(self.bodyChunks[1].pos);
		self.wormGrassBelow = false;
		// This scans straight down from chunk 1's tile until it reaches solid ground. Worm grass
		// found first forces the height back to 15.
		for (int l = tilePosition.y; l >= 0; l--)
		{
			if (self.room.GetTile(new IntVector2(tilePosition.x, l)).wormGrass)
			{
				self.preferredHeight = 15f;
				self.wormGrassBelow = true;
				break;
			}
			if (self.room.GetTile(new IntVector2(tilePosition.x, l)).Solid)
			{
				break;
			}
		}
		if (self.stayStill)
		{
			// The pull toward the destination is clamped to 20 units and then divided by a number
			// that falls from 30 to 5 as rest grows. The strength therefore ranges from about 0.67
			// to 4.
			self.moveDirection = Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetEffectualDestination) - self.mainBodyChunk.pos, 20f) / Mathf.Lerp(30f, 5f, self.resting);
			self.nextFloorHeight = Mathf.Lerp(self.nextFloorHeight, (float)Custom.IntClamp(self.room.aimap.getAItile(self.mainBodyChunk.pos).floorAltitude + 2, 0, 17) * 20f, 0.2f);
		}
		else
		{
			// The room is checked again right after this call, and the method stops if it is gone.
			MovementConnection movementConnection = (self.AI.pathFinder as DeerPather).FollowPath(self.room.GetWorldCoordinate(self.mainBodyChunk.pos), true);
			if (self.room == null)
			{
				return;
			}
			// With no usable path connection, or one whose type is not allowed under control,
			// steering is rebuilt from the player's input.
			if (self.abstractCreature.controlled && (movementConnection == default(MovementConnection) || !self.AllowableControlledAIOverride(movementConnection.type)))
			{
				movementConnection = default(MovementConnection);
				self.moveDirection = Vector2.zero;
				if (self.inputWithoutDiagonals != null)
				{
					MovementConnection.MovementType movementType = MovementConnection.MovementType.Standard;
					if (movementConnection != default(MovementConnection))
					{
						movementType = movementConnection.type;
					}
					if (self.controlledRoarCounter <= 0)
					{
						if (self.inputWithoutDiagonals.Value.AnyDirectionalInput)
						{
							float x = self.inputWithoutDiagonals.Value.x;
							if (x != 0f)
							{
								self.lastControlX = x;
							}
							// The target lies 4000 units away (20 × 200) along the input
							// direction, so the deer keeps heading that way rather than stopping
							// on arrival.
							movementConnection = new MovementConnection(movementType, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2((float)self.inputWithDiagonals.Value.x * 20f, (float)self.inputWithDiagonals.Value.y * 20f) * 200f), 2);
						}
						// A throw press (an edge, not a hold) plays the summon call and sets a
						// 120-tick roar. Directional and rest input are ignored until that counter
						// runs out.
						if (self.inputWithoutDiagonals.Value.thrw && !self.lastInputWithoutDiagonals.Value.thrw)
						{
							self.room.PlaySound(SoundID.In_Room_Deer_Summoned, self.mainBodyChunk, false, 1f, UnityEngine.Random.value * 0.5f + 0.8f);
							self.AI.closeEyesCounter = 120;
							self.controlledRoarCounter = 120;
						}
						// Holding down keeps both rest counters at 100. Any other input clears
						// them.
						if (self.inputWithoutDiagonals.Value.y < 0)
						{
							self.AI.layDownAndRestCounter = 100;
							self.AI.restingCounter = 100;
						}
						else
						{
							self.AI.layDownAndRestCounter = 0;
							self.AI.restingCounter = 0;
						}
					}
				}
				if (self.controlledRoarCounter > 0)
				{
					self.controlledRoarCounter--;
				}
			}
			// A deer heading to another room while on the first or last tile column moves straight
			// out that side.
			if (self.AI.AllowMovementBetweenRooms && self.AI.pathFinder.GetDestination.room != self.room.abstractRoom.index && movementConnection.startCoord.x <= 0)
			{
				self.moveDirection = new Vector2(-1f, 0f);
			}
			else if (self.AI.AllowMovementBetweenRooms && self.AI.pathFinder.GetDestination.room != self.room.abstractRoom.index && movementConnection.startCoord.x >= self.room.TileWidth - 1)
			{
				self.moveDirection = new Vector2(1f, 0f);
			}
			else
			{
				WorldCoordinate destinationCoord = movementConnection.destinationCoord;
				// The facing follows the destination only when the deer is neither resting nor
				// kneeling and the target is more than 100 units away horizontally.
				if (!self.safariControlled && self.resting < 0.1f && destinationCoord.TileDefined && !self.Kneeling && Mathf.Abs(self.room.MiddleOfTile(destinationCoord).x - self.bodyChunks[0].pos.x) > 100f)
				{
					self.flipDir = Mathf.Sign(self.room.MiddleOfTile(destinationCoord).x - self.bodyChunks[0].pos.x);
				}
				if (self.abstractCreature.pos.Tile.x >= 0 && self.abstractCreature.pos.Tile.x < self.room.TileWidth && destinationCoord.x >= 0 && destinationCoord.x < self.room.TileWidth)
				{
					// The floor altitude plus 2 is clamped to 0–17 tiles and multiplied by 20,
					// giving 0–340 units, then eased 20% per tick. Off-room coordinates jump
					// straight to 300 instead.
					self.nextFloorHeight = Mathf.Lerp(self.nextFloorHeight, (float)Custom.IntClamp(self.room.aimap.getAItile(destinationCoord).smoothedFloorAltitude + 2, 0, 17) * 20f, 0.2f);
				}
				else
				{
					self.nextFloorHeight = 300f;
				}
				self.moveDirection = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(destinationCoord));
			}
		}
		// Five body chunks are processed, with `chunkFraction` running 0, 0.2, 0.4, 0.6, 0.8.
		for (int m = 0; m < 5; m++)
		{
			float chunkFraction = (float)m / 5f;
			// Velocity damping is stronger when standing still (0.7) than when moving (0.92), and
			// it scales with support. Resting removes up to another half.
			self.bodyChunks[m].vel *= Mathf.Lerp(1f, self.stayStill ? 0.7f : 0.92f, support);
			self.bodyChunks[m].vel *= 1f - self.resting * 0.5f;
			if (m < 4)
			{
				// Chunks 0–3 get an upward lift of 1.3–2.5 times gravity, strongest mid-body. Near
				// an edge the support term is blended toward 0.65.
				self.bodyChunks[m].vel.y = self.bodyChunks[m].vel.y + self.gravity * Mathf.Lerp(1.3f, 2.5f, Mathf.Sin(Mathf.Pow(chunkFraction, 1.7f) * Mathf.PI)) * Mathf.Lerp(support * Custom.LerpMap(self.room.aimap.getClampedAItile(self.bodyChunks[m].pos).smoothedFloorAltitude, 14f, 18f, 1f, 0.5f) * Custom.LerpMap(self.moveDirection.y, -1f, 1f, 0.5f, 1f), 0.65f, self.CloseToEdge);
			}
			// The forward push falls from 0.35 at the front chunk to 0.07 at chunk 4. Full unstuck
			// force triples it.
			self.bodyChunks[m].vel += self.moveDirection * Mathf.Lerp(0.35f, 0f, chunkFraction) * forwardPower * Mathf.Lerp(1f, 3f, self.GetUnstuckForce);
		}
		self.mainBodyChunk.vel.y = self.mainBodyChunk.vel.y + self.gravity * 1.2f * self.resting;
		// Random jitter on chunk 1 applies whenever the deer is stuck. Under safari control it
		// applies only while a direction is held.
		if (self.GetUnstuckForce > 0f && (!self.safariControlled || (self.safariControlled && self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.AnyDirectionalInput)))
		{
			self.bodyChunks[1].vel += Custom.RNV() * UnityEngine.Random.value * 4f * self.GetUnstuckForce;
		}
        } else orig(self, eu, support, forwardPower);
    }

    public static void StowawayAct(On.MoreSlugcats.StowawayBug.orig_Act orig, MoreSlugcats.StowawayBug self)
    {
        if (Main.isParasiteControlled(self))
        {
            self.AI.activeThisCycle = true;
            self.lastDirection = self.currentDirection;
            // Hidden persists from tick to tick, and any other state resets to Idle before input
            // is read.
            self.AI.behavior = self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Hidden ? MoreSlugcats.StowawayBugAI.Behavior.Hidden : MoreSlugcats.StowawayBugAI.Behavior.Idle;
            (self.State as MoreSlugcats.StowawayBugState).digestionLength = 0;

            if (self.inputWithDiagonals != null)
            {
                // Jump switches to Attacking. Holding the `pckpheld` counter above 30 switches to
                // Hidden instead, and that check wins because it runs second.
                if (self.inputWithDiagonals.Value.jmp) self.AI.behavior = MoreSlugcats.StowawayBugAI.Behavior.Attacking;
                if (self.vars().pckpheld > 30) self.AI.behavior = MoreSlugcats.StowawayBugAI.Behavior.Hidden;
            }
            // Because this check comes last, a nonzero `stowawaycooldown` overrides both jump and
            // hide.
            if (self.vars().stowawaycooldown != 0) self.AI.behavior = MoreSlugcats.StowawayBugAI.Behavior.Sleeping;

            Vector2 destination = self.bodyChunks[1].pos;
            if (self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Sleeping || self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Hidden)
            {
                // Sleeping and hiding both steer chunk 1 along `placedDirection`. `sleepScale`
                // reaches 1 after 100 ticks.
                destination = self.bodyChunks[0].pos + (self.placedDirection * 20f);
                self.sleepScale += 0.01f;
                if (self.sleepScale > 1f) self.sleepScale = 1f;
                if (self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Sleeping) self.tentaclesWithdrawn = 1f;
                else
                {
                    self.tentaclesWithdrawn += 0.09f;
                    if (self.tentaclesWithdrawn > 1f) self.tentaclesWithdrawn = 1f;
                }
                self.mawOpen = false;
            }
            else if (self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Idle && self.placedDirection.y <= 0.3f)
            {
                self.mawOpen = false;
                destination = self.bodyChunks[0].pos + (self.goalDirection * 20f);
                self.goalDirection = Vector2.Lerp(self.goalDirection, self.placedDirection, 0.01f);
                // The maw opens while any of the first three grasps holds something, while the
                // bite animation is running, or while any head is extended.
                if (self.grasps[0] != null || self.grasps[1] != null || self.grasps[2] != null) self.mawOpen = true;
                if (self.graphicsModule != null && (self.graphicsModule as MoreSlugcats.StowawayBugGraphics).biting > 0f) self.mawOpen = true;
                for (int i = 0; i < self.heads.Length; i++)
                {
                    if (self.heads[i].retractFac < 0.95f) self.mawOpen = true;
                }
            }
            else if (self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Attacking || self.placedDirection.y > 0.3f)
            {
                self.mawOpen = true;
                // allHeadsReady stays true only when no head is fired or cooling down; otherwise a volley
                // still starts 40% of frames, at most one head per frame because of the break.
                bool allHeadsReady = true;
                for (int i = 0; i < self.heads.Length; i++)
                {
                    if (self.headFired[i] || self.headCooldown[i] > 0f)
                    {
                        allHeadsReady = false;
                        break;
                    }
                }
                if (self.mawOpen && (allHeadsReady || UnityEngine.Random.value < 0.4f))
                {
                    for (int i = 0; i < self.heads.Length; i++)
                    {
                        // A head fires only if it is unfired, the shared `spitCooldown` is
                        // negative and its matching grasp slot is empty. The `break` limits each
                        // call to one head.
                        if (!self.headFired[i] && self.spitCooldown < 0 && self.grasps[i] == null)
                        {
                            self.headFired[i] = true;
                            self.heads[i].retractFac = 0f;
                            self.headCooldown[i] = UnityEngine.Random.Range(20, 40);
                            self.spitCooldown = UnityEngine.Random.Range(40, 60);
                            // The head tip is thrown at speed 45 toward a point 500–2250 units (50
                            // × 10 to 50 × 45) from the main chunk along the aim.
                            self.heads[i].tChunks[self.heads[i].tChunks.Length - 1].vel = Custom.DirVec(self.heads[i].tChunks[self.heads[i].tChunks.Length - 1].pos, self.mainBodyChunk.pos + (self.vars().aim.normalized * 50f * UnityEngine.Random.Range(10f, 45f))) * 45f;
                            self.room.PlaySound(SoundID.Big_Spider_Spit, self.firstChunk);
                            self.room.PlaySound(SoundID.Red_Lizard_Spit_Hit_NPC, self.firstChunk);
                            break;
                        }
                    }
                }
                // The destination sits 20 units from chunk 0, toward the main chunk offset by the
                // unit aim vector.
                destination = self.bodyChunks[0].pos + (Custom.DirVec(self.bodyChunks[0].pos, self.mainBodyChunk.pos + self.vars().aim.normalized) * 20f);
                self.goalDirection = Custom.DirVec(self.bodyChunks[0].pos, destination);
            }
            // In any active state the tentacles extend at 0.11 per tick and `sleepScale` falls at
            // 0.07 per tick.
            if (self.AI.behavior != MoreSlugcats.StowawayBugAI.Behavior.Sleeping && self.AI.behavior != MoreSlugcats.StowawayBugAI.Behavior.Hidden && self.AI.behavior != MoreSlugcats.StowawayBugAI.Behavior.EscapeRain)
            {
                self.tentaclesWithdrawn -= 0.11f;
                if (self.tentaclesWithdrawn < 0f) self.tentaclesWithdrawn = 0f;
                self.sleepScale -= 0.07f;
                if (self.sleepScale < 0f) self.sleepScale = 0f;
            }
            if (self.anyTentaclePulled)
            {
                // A pulled tentacle adds back 0.009 per tick of withdrawal.
                self.tentaclesWithdrawn += 0.009f;
                if (self.tentaclesWithdrawn > 1f) self.tentaclesWithdrawn = 1f;
            }
            // Chunk 1 gets a unit-length pull toward the destination on every tick.
            self.bodyChunks[1].vel += Custom.DirVec(self.bodyChunks[1].pos, destination);
            self.currentDirection = Custom.DirVec(self.bodyChunks[0].pos, self.bodyChunks[1].pos);

            // Once the body lines up with its goal, a new goal is picked along `placedDirection`
            // (weight 10) with random wobble (weight 8).
            if (Vector2.Distance(self.currentDirection, self.goalDirection) < 0.01f)
            {
                Vector2 randomDirection = self.placedDirection * 10f + Custom.RNV() * 8f;
                self.goalDirection = Custom.DirVec(self.bodyChunks[0].pos, self.bodyChunks[0].pos + randomDirection);
            }
        }
        else orig(self);
    }

    /// <summary>
    /// Meals past progression 1 whose owner is a Creature or IPlayerEdible are reported to
    /// `vars().controller` before the original eat runs. The original always runs afterward,
    /// controlled or not.
    /// </summary>
    public static void StowAwayEat(On.MoreSlugcats.StowawayBug.orig_Eat orig, MoreSlugcats.StowawayBug self, bool eu)
    {
        if (Main.isParasiteControlled(self))
            for (int i = self.eatObjects.Count - 1; i >= 0; i--)
                if (self.eatObjects[i].progression > 1f && self.eatObjects[i].chunk.owner is Creature or IPlayerEdible)
                    Main.CreatureConsumed(self, self.eatObjects[i].chunk.owner, self.vars().controller, false);

        orig(self, eu);
    }

    public static bool StowAwayCanBeGrabbed(On.MoreSlugcats.StowawayBug.orig_CanBeGrabbed orig, MoreSlugcats.StowawayBug self, Creature grabber)
    {
        // The original grab rule is kept. On top of it, a parasite player may also grab a bug that
        // is not currently controlled.
        if (orig(self, grabber)) return true;
        return
        grabber is Player && Main.isParasite(grabber as Player) && !Main.isParasiteControlled(self)
        ;
    }

    public static void ILStowAwayUpdate(ILContext context)
    {
        ILCursor c = new(context);
        // The match is the early "if room is null, return" guard followed by the loads of this and
        // eu; the cursor is then moved before those two loads, after the guard's branch label, so
        // the injected branch runs only when the bug still has a room.
        if (!c.TryGotoNext(
            i => i.MatchLdarg(0),
            i => i.MatchLdfld<UpdatableAndDeletable>(nameof(UpdatableAndDeletable.room)),
            i => i.Match(OpCodes.Brtrue_S),
            i => i.Match(OpCodes.Ret),
            i => i.MatchLdarg(0),
            i => i.MatchLdarg(1)))
        {
            // If the match fails, the failure is logged and Update is left unpatched.
            Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR STOWAWAY BUG!";
            return;
        }
        c.TryGotoNext(MoveType.AfterLabel, i => i.MatchLdarg(0), i => i.MatchLdarg(1));
        var label = c.DefineLabel();
        c.Emit(OpCodes.Ldarg_0);
        // The injected code calls `ParasiticStowawayUpdate(self, eu)` and returns when the bug is
        // controlled, skipping the rest of the original Update. Otherwise it branches to the label
        // and the original code continues as before.
        c.EmitDelegate((MoreSlugcats.StowawayBug self) => Main.isParasiteControlled(self));
        c.Emit(OpCodes.Brfalse_S, label);
        c.Emit(OpCodes.Ldarg_0);
        c.Emit(OpCodes.Ldarg_1);
        c.EmitDelegate<Action<MoreSlugcats.StowawayBug, bool>>(ParasiticStowawayUpdate);
        c.Emit(OpCodes.Ret);
        c.MarkLabel(label);
    }
}
