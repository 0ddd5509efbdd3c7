/*
 * Drives creatures under parasite control: a full per-tick update for the stowaway bug, and hooks
 * on the Miros bird's update, neck update and grasp release. ParasiticStowawayUpdate does all of
 * the controlled stowaway's work itself: eating, firing and retracting heads, catching creatures
 * at the head tips, biting on a pickup press, pinning the body to its home spot, and simulating
 * the hanging tentacles. MirosBirdUpdate runs the original update first, then adds border exits,
 * dropping held items on throw, and clinging to a terrain point kept in
 * vars().mirosbirdGrabbedTerrain. The LoseAllGrasps hook keeps a controlled Miros bird from
 * releasing anything unless its stun is at least 25, so the throw handler raises stun to 25 around
 * its own release call and restores it afterwards. MirosBirdNeckUpdate swaps the neck's steering
 * for aim-driven steering and, while a terrain point is held, turns the head toward that point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using RWCustom;
using static QuasaRen.Extensions;

namespace QuasaRen
{
	static partial class CreatureStuff { //Functions concerning everything that is not the player
		
		/// <summary>
		/// Has no effect when the bug has no room or is not parasite-controlled; otherwise it does
		/// the whole tick's work without calling any original update.
		/// </summary>
		public static void ParasiticStowawayUpdate(MoreSlugcats.StowawayBug self, bool eu) {
			if (self.room != null) {
				if (Main.isParasiteControlled(self)) {
					self.Eat(eu);
					// Both counters fall by one every tick with no floor, so they can go below
					// zero.
					self.spitCooldown--;
					self.huntDelay--;
					// stowawaycooldown is set to 120 after a kill further down; when it reaches
					// exactly zero, 120 ticks later, the digestion visual is cleared.
					if (self.vars().stowawaycooldown > 0) {
						self.vars().stowawaycooldown--;
						if (self.vars().stowawaycooldown == 0) {
							(self.graphicsModule as MoreSlugcats.StowawayBugGraphics).digestPrey = 0f;
						}
					}
					// Shared by the preyAtMaw check and the bite loop, so both use the same
					// 30-unit reach from the maw chunk.
					float biteRange = 30f;
					// An unconscious bug leaves any Sleeping behaviour for Idle, and a dead one is
					// always set to Idle; every head is marked fired, goes limp and fully extends
					// (retractFac 0).
					if (!self.Consious) {
						if (!self.dead && self.AI.behavior == MoreSlugcats.StowawayBugAI.Behavior.Sleeping) {
							self.AI.behavior = MoreSlugcats.StowawayBugAI.Behavior.Idle;
						}
						if (self.dead) {
							self.AI.behavior = MoreSlugcats.StowawayBugAI.Behavior.Idle;
						}
						self.mawOpen = false;
						for (int j = 0; j < self.heads.Length; j++) {
							self.headFired[j] = true;
							self.heads[j].limp = true;
							self.heads[j].retractFac = 0f;
						}
					}
					else {
						self.Act();
						for (int l = 0; l < self.heads.Length; l++) {
							// Falls by 0.1 per tick; the catch check below needs a positive value,
							// so this is the window in which a head can grab.
							self.headCooldown[l] -= 1f / 10f;
							// Heads retract only once spitCooldown is used up; an empty head
							// climbs 0.0055 per tick (about 182 ticks from 0 to 1), a loaded one
							// 0.0025 (400 ticks).
							if (self.headFired[l] && self.heads[l].retractFac < 1f && self.spitCooldown <=0) {
								if (self.grasps[l] == null) {
									self.heads[l].retractFac = Mathf.Min(1f, self.heads[l].retractFac + 0.0055f);
								}
								else {
									self.heads[l].retractFac = Mathf.Min(1f, self.heads[l].retractFac + 0.0025f);
								}
							}
							// The increments of 0.0055 or 0.0025 above are capped at 1, so a
							// retracting head ends at exactly 1.
							if (self.headFired[l] && self.heads[l].retractFac == 1f) {
								self.headFired[l] = false;
								// Integer Random.Range gives 12 to 19, which at 0.1 per tick lasts
								// 120 to 190 ticks.
								self.headCooldown[l] = UnityEngine.Random.Range(12, 20);
							}
						}
					}
					bool preyAtMaw = false;
					for (int m = 0; m < self.heads.Length; m++) {
						// A head that is not fully retracted is limp, and it only searches for
						// prey while conscious, with a positive cooldown and extended more than
						// 70% (retractFac below 0.3).
						if (self.heads[m].retractFac != 1f) {
							self.heads[m].limp = true;
							if (self.headCooldown[m] > 0f && self.heads[m].retractFac < 0.3f && self.Consious) {
								Vector2 pos = self.heads[m].Tip.pos;
								// Both loops also stop once grasps[m] is set, so each head catches
								// at most one chunk per tick.
								for (int n = 0; self.grasps[m] == null && n < self.room.abstractRoom.creatures.Count; n++) {
									if (self.room.abstractRoom.creatures[n].realizedCreature != null && self.room.abstractRoom.creatures[n].realizedCreature != self && self.room.abstractRoom.creatures[n].realizedCreature.room == self.room) {
										for (int chunkIndex = 0; self.grasps[m] == null && chunkIndex < self.room.abstractRoom.creatures[n].realizedCreature.bodyChunks.Length; chunkIndex++) {
											// Hit radius is the chunk radius plus 16; a chunk of
											// radius 10 is caught when within 26 units of the tip.
											if (Custom.DistLess(self.room.abstractRoom.creatures[n].realizedCreature.bodyChunks[chunkIndex].pos, pos, self.room.abstractRoom.creatures[n].realizedCreature.bodyChunks[chunkIndex].rad + 16f)) {
												Main.CustomLog("stowaway grab creature " + self.room.abstractRoom.creatures[n]);
												self.room.PlaySound(SoundID.Dart_Maggot_Stick_In_Creature, self.firstChunk);
												// Zeroing the cooldown closes this head's grab
												// window; players take 0 bite damage and others 0.2,
												// with 90 stun, before the non-exclusive grab.
												self.headCooldown[m] = 0f;
												self.room.AddObject(new CreatureSpasmer(self.room.abstractRoom.creatures[n].realizedCreature, false, 100));
												self.room.abstractRoom.creatures[n].realizedCreature.Violence(self.firstChunk, null, self.room.abstractRoom.creatures[n].realizedCreature.bodyChunks[chunkIndex], null, Creature.DamageType.Bite, self.room.abstractRoom.creatures[n].realizedCreature is Player? 0f: 0.2f, 90f);
												self.Grab(self.room.abstractRoom.creatures[n].realizedCreature, m, chunkIndex, Creature.Grasp.Shareability.NonExclusive, 0f, false, false);
											}
										}
									}
								}
							}
						}
						// Release checks run in order: the bug died, the prey is entering a
						// shortcut, the tip is over six head lengths from the body, or the tip is
						// over 96 units away although nearly retracted. Each of these resets the
						// head to fully extended.
						if (self.grasps[m] != null) {
							if (self.dead) {
								Main.CustomLog("dropped critter from death");
								self.room.PlaySound(SoundID.Spear_Dislodged_From_Creature, self.firstChunk);
								self.heads[m].retractFac = 0f;
								self.ReleaseGrasp(m);
							}
							else if (self.grasps[m].grabbed is Creature cre && cre.enteringShortCut != null) {
								self.enteringShortCut = null;
								Main.CustomLog("dropped critter from door entry");
								self.room.PlaySound(SoundID.Spear_Dislodged_From_Creature, self.firstChunk);
								self.heads[m].retractFac = 0f;
								self.ReleaseGrasp(m);
							}
							else if (Vector2.Distance(self.heads[m].Tip.pos, self.bodyChunks[0].pos) > self.headLength * 6) {
								Main.CustomLog("dropped critter from extreme distance");
								self.room.PlaySound(SoundID.Spear_Dislodged_From_Creature, self.firstChunk);
								self.heads[m].retractFac = 0f;
								self.ReleaseGrasp(m);
							}
							else if (Vector2.Distance(self.heads[m].Tip.pos, self.bodyChunks[0].pos) > 96 && self.heads[m].retractFac >= 0.95f) {
								Main.CustomLog("dropped critter from impossible retraction");
								self.room.PlaySound(SoundID.Spear_Dislodged_From_Creature, self.firstChunk);
								self.heads[m].retractFac = 0f;
								self.ReleaseGrasp(m);
							}
							else {
								self.AI.tracker.SeeCreature((self.grasps[m].grabbed as Creature).abstractCreature);
								self.anyTentaclePulled = true;
								// Carrying keeps the prey in the AI tracker and raises
								// anyTentaclePulled.
								self.Carry(eu, m);
								// preyAtMaw records that at least one held creature has been pulled
								// within 30 units of the maw, which is what lets the bite below
								// deal damage.
								if (Vector2.Distance(self.heads[m].Tip.pos, self.bodyChunks[1].pos) < biteRange) {
									preyAtMaw = true;
								}
								// Random.value is in 0 to 1, so a GraspWiggle below 0.25 never
								// frees the player, above 1.25 always does, and 0.75 does with
								// about even odds each tick.
								if (self.grasps[m].grabbed is Player && (self.grasps[m].grabbed as Player).GraspWiggle > 0.25f + UnityEngine.Random.value) {
									Main.CustomLog("dropped player from wiggle");
									self.room.PlaySound(SoundID.Spear_Dislodged_From_Creature, self.firstChunk);
									self.ReleaseGrasp(m);
								}
							}
						}
						for (int o = 0; o < self.heads[m].tChunks.Length; o++) {
							Tentacle.TentacleChunk tentacleChunk = self.heads[m].tChunks[o];
							// Gravity and damping both scale with retraction: at retractFac 0.5 a
							// chunk gets half gravity and its velocity is multiplied by 0.975.
							tentacleChunk.vel.y -= self.gravity * (1f - self.heads[m].retractFac);
							tentacleChunk.vel *= Mathf.Lerp(1f, 0.95f, self.heads[m].retractFac);
						}
						if (self.heads[m].retractFac >= 0.98f) {
							// Near full retraction, chunks from index 1 to the second-last are
							// each placed 3 units from the next along the direction from
							// bodyChunks[1] to bodyChunks[0], folding the head against the body.
							for (int p = self.heads[m].tChunks.Length - 1; p > 1; p--) {
								self.heads[m].tChunks[p - 1].pos = self.heads[m].tChunks[p].pos + Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos) * 3f;
							}
						}
						// Length shrinks linearly; at retractFac 0.25 the ideal length is 75% of
						// headLength.
						self.heads[m].idealLength = self.headLength * (1f - self.heads[m].retractFac);
						self.heads[m].Update();
					}
					// A bite happens only on the tick pickup goes from released to pressed and
					// only if the graphics Bite() call returns true; it always spits 1 to 4 drips.
					if (self.graphicsModule != null && self.inputWithDiagonals != null && self.inputWithDiagonals.Value.pckp && self.lastInputWithDiagonals != null && !self.lastInputWithDiagonals.Value.pckp && (self.graphicsModule as MoreSlugcats.StowawayBugGraphics).Bite()) {
						self.room.PlaySound(SoundID.Lizard_Jaws_Shut_Miss_Creature, self.firstChunk);
						for (int drips = UnityEngine.Random.Range(1, 5); drips > 0; drips--) {
							self.room.AddObject(new WaterDrip(self.bodyChunks[1].pos, Custom.DirVec(self.firstChunk.pos, self.bodyChunks[1].pos) * 10f + Custom.RNV(), true));
						}
						if (preyAtMaw) {
							for (int r = 0; r < self.heads.Length; r++) {
								// Each held creature within biteRange of the maw takes 4 bite
								// damage with 200 stun.
								if (self.grasps[r] != null && Vector2.Distance(self.heads[r].Tip.pos, self.bodyChunks[1].pos) < biteRange) {
									(self.grasps[r].grabbed as Creature).Violence(self.firstChunk, null, self.grasps[r].grabbedChunk, null, Creature.DamageType.Bite, 4f, 200f);
									if ((self.grasps[r].grabbed as Creature).dead) {
										(self.graphicsModule as MoreSlugcats.StowawayBugGraphics).digestPrey += 0.01f;
										for (int drips = UnityEngine.Random.Range(4,8); drips > 0; drips--) {
											self.room.AddObject(new WaterDrip(self.bodyChunks[1].pos, Vector2.zero + Custom.RNV(), true));
										}
										self.eatObjects.Add(new MoreSlugcats.StowawayBug.EatObject(self.grasps[r].grabbedChunk, Vector2.Distance(self.firstChunk.pos, self.grasps[r].grabbedChunk.pos)));
										// LoseAllGrasps frees every head, so heads later in this
										// loop find null grasps and are skipped; the 120-tick
										// cooldown drives the digestion reset near the top.
										self.LoseAllGrasps();
										self.vars().stowawaycooldown = 120;
										self.room.PlaySound(SoundID.Bro_Digestion_Init, self.firstChunk);
									}
									else {
										// A prey that survives the bite is flung back out by
										// re-extending its head.
										self.heads[r].retractFac = 0f;
									}
									self.room.PlaySound(SoundID.Lizard_Jaws_Grab_Player, self.firstChunk);
								}
							}
						}
					}
					self.firstChunk.vel *= 0f;
					// The body is pinned every tick between HomePos and a point 25 units back
					// along placedDirection, chosen by sleepScale, with its velocity zeroed.
					self.firstChunk.pos = Vector2.Lerp((self.State as MoreSlugcats.StowawayBugState).HomePos, (self.State as MoreSlugcats.StowawayBugState).HomePos - self.placedDirection * 25f, self.sleepScale);
					// The maw chunk collides with objects only while the maw is closed.
					self.bodyChunks[1].collideWithObjects = !self.mawOpen;
					// Rest spacing between tentacle points: 10 when tentaclesWithdrawn is 0, down
					// to 1 when it is 1.
					float t = Mathf.Lerp(10f, 1f, self.tentaclesWithdrawn);
					// This reset drops the flag set while carrying above, so at the end of the
					// tick it is set only if a tentacle touch below raises it again.
					self.anyTentaclePulled = false;
					for (int tentaclesi = 0; tentaclesi < self.tentacles.Length; tentaclesi++) {
						for (int tentaclej = 0; tentaclej < self.tentacles[tentaclesi].GetLength(0); tentaclej++) {
							// alongTentacle runs from 0 at the root to 1 at the tip and sets how strongly
							// underwater drag applies along the tentacle.
							float alongTentacle = (float)tentaclej / (float)(self.tentacles[tentaclesi].GetLength(0) - 1);
							// Each tentacle point stores position in slot 0, last position in slot
							// 1 and velocity in slot 2.
							self.tentacles[tentaclesi][tentaclej, 1] = self.tentacles[tentaclesi][tentaclej, 0];
							self.tentacles[tentaclesi][tentaclej, 0] += self.tentacles[tentaclesi][tentaclej, 2];
							if (self.room.PointSubmerged(self.tentacles[tentaclesi][tentaclej, 0])) {
								// Underwater, a speed of 1 keeps its velocity and a speed of 10
								// halves it, with a curve exponent from 1.4 at the root to 0.4 at
								// the tip, plus a random nudge of 0.2.
								self.tentacles[tentaclesi][tentaclej, 2] *= Custom.LerpMap(self.tentacles[tentaclesi][tentaclej, 2].magnitude, 1f, 10f, 1f, 0.5f, Mathf.Lerp(1.4f, 0.4f, alongTentacle));
								self.tentacles[tentaclesi][tentaclej, 2] += Custom.RNV() * 0.2f;
							}
							else {
								// In air a point gets light damping and 0.6 of room gravity, then
								// terrain collision in horizontal, vertical and slope order.
								self.tentacles[tentaclesi][tentaclej, 2] *= 0.999f;
								self.tentacles[tentaclesi][tentaclej, 2].y -= self.room.gravity * 0.6f;
								SharedPhysics.TerrainCollisionData terrainCollisionData = new SharedPhysics.TerrainCollisionData(self.tentacles[tentaclesi][tentaclej, 0], self.tentacles[tentaclesi][tentaclej, 1], self.tentacles[tentaclesi][tentaclej, 2], 1f, new IntVector2(0, 0), false);
								terrainCollisionData = SharedPhysics.HorizontalCollision(self.room, terrainCollisionData);
								terrainCollisionData = SharedPhysics.VerticalCollision(self.room, terrainCollisionData);
								terrainCollisionData = SharedPhysics.SlopesVertically(self.room, terrainCollisionData);
								self.tentacles[tentaclesi][tentaclej, 0] = terrainCollisionData.pos;
								self.tentacles[tentaclesi][tentaclej, 2] = terrainCollisionData.vel;
							}
						}
						for (int tentacle_j = 0; tentacle_j < self.tentacles[tentaclesi].GetLength(0); tentacle_j++) {
							if (tentacle_j > 0) {
								Vector2 delta = self.tentacles[tentaclesi][tentacle_j, 0] - self.tentacles[tentaclesi][tentacle_j - 1, 0];
								Vector2 normalized = delta.normalized;
								float pointDist = Vector2.Distance(self.tentacles[tentaclesi][tentacle_j, 0], self.tentacles[tentaclesi][tentacle_j - 1, 0]);
								// Each neighbour pair splits the spacing error in half: with t 10
								// and points 14 apart, each moves 2 units toward the other,
								// matching change to velocity.
								self.tentacles[tentaclesi][tentacle_j, 0] += normalized * (t - pointDist) * 0.5f;
								self.tentacles[tentaclesi][tentacle_j, 2] += normalized * (t - pointDist) * 0.5f;
								self.tentacles[tentaclesi][tentacle_j - 1, 0] -= normalized * (t - pointDist) * 0.5f;
								self.tentacles[tentaclesi][tentacle_j - 1, 2] -= normalized * (t - pointDist) * 0.5f;
								// A weak 0.2 push between points two apart stiffens the tentacle
								// against folding.
								if (tentacle_j > 1) {
									delta = self.tentacles[tentaclesi][tentacle_j, 0] - self.tentacles[tentaclesi][tentacle_j - 2, 0];
									normalized = delta.normalized;
									self.tentacles[tentaclesi][tentacle_j, 2] += normalized * 0.2f;
									self.tentacles[tentaclesi][tentacle_j - 2, 2] -= normalized * 0.2f;
								}
							}
							else {
								// The root point is pinned to its attach position each tick with
								// zero velocity.
								self.tentacles[tentaclesi][tentacle_j, 0] = self.AttachPos(tentaclesi, 1f);
								self.tentacles[tentaclesi][tentacle_j, 2] *= 0f;
							}
						}
						// Each tentacle is checked with chance 1 over the tentacle count, so about
						// one tentacle per tick on average.
						if (UnityEngine.Random.value < 1f / (float)self.tentacles.Length) {
							Vector2 tipPos = self.tentacles[tentaclesi][self.tentacles[tentaclesi].GetLength(0) - 1, 0];
							for (int creatureIndex = 0; creatureIndex < self.room.abstractRoom.creatures.Count; creatureIndex++) {
								// Unlike the head search, this loop does not skip the bug itself.
								if (self.room.abstractRoom.creatures[creatureIndex].realizedCreature != null && self.room.abstractRoom.creatures[creatureIndex].realizedCreature.room == self.room) {
									for (int chunkIndex = 0; chunkIndex < self.room.abstractRoom.creatures[creatureIndex].realizedCreature.bodyChunks.Length; chunkIndex++) {
										if (Custom.DistLess(self.room.abstractRoom.creatures[creatureIndex].realizedCreature.bodyChunks[chunkIndex].pos, tipPos, self.room.abstractRoom.creatures[creatureIndex].realizedCreature.bodyChunks[chunkIndex].rad + 10f)) {
											// A tip within chunk radius plus 10 of a chunk reports
											// it to the controller's HUD as a heard sound, only on
											// eu ticks and only when a HUD exists.
											if (eu && self.vars().controller.GetHudStuff() != null) {
												self.vars().controller.GetHudStuff().HeardSound(self.room, self.room.abstractRoom.creatures[creatureIndex].realizedCreature.bodyChunks[chunkIndex].pos, self.room.abstractRoom.creatures[creatureIndex].realizedCreature.bodyChunks[chunkIndex]);
											}
											self.anyTentaclePulled = true;
										}
									}
								}
							}
						}
					}
					// Drip chance per tick: 0.008 at rest, 0.095 when the AI is active this cycle,
					// and 0.2 whenever the maw is open, which overrides both.
					float dripChance = 0.008f;
					if (self.AI.activeThisCycle) {
						dripChance = 0.095f;
					}
					if (self.mawOpen) {
						dripChance = 0.2f;
					}
					if (UnityEngine.Random.value < dripChance) {
						float dripSpread = self.mawOpen ? 15f : 2f;
						Vector2 dripPos = self.bodyChunks[1].pos + Custom.RNV() * dripSpread;
						self.room.AddObject(new WaterDrip(dripPos, new Vector2(0f, 1f), true));
					}
					// Lift on the maw chunk rises from none at placedDirection.y 0.01 to full room
					// gravity at 0.25 and above; it is then drawn toward 10 units out from the
					// body and damped by 0.92.
					self.bodyChunks[1].vel += new Vector2(0f, self.room.gravity * Mathf.InverseLerp(0.01f, 0.25f, self.placedDirection.y));
					self.bodyChunks[1].vel += Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos + self.placedDirection * 10f) * 0.33f;
					self.bodyChunks[1].vel *= 0.92f;
				}
			}
		}
		
		/// <summary>
		/// The original update always runs first; the extra handling needs parasite control and
		/// both current and last input.
		/// </summary>
		public static void MirosBirdUpdate(On.MirosBird.orig_Update orig, MirosBird self, bool eu) {
			orig.Invoke(self, eu);
			if (Main.isParasiteControlled(self)) {
				if (self.inputWithDiagonals != null && self.lastInputWithDiagonals != null) {
					// A conscious bird next to a reachable border exit leaves by the side exit,
					// but only in rooms on either allowed list.
					if (self.Consious && Main.CanAccessBorderExit(self.abstractCreature.pos, self.room, 30, 30, 30) && ((self.abstractCreature.abstractAI as MirosBirdAbstractAI).GetDehardcodedRooms().Contains(self.room.abstractRoom.name) || MirosBirdAbstractAI.UGLYHARDCODEDALLOWEDROOMS.Contains(self.room.abstractRoom.name))) {
						self.AccessBorderExit(AbstractRoomNode.Type.SideExit);
					}
					// At stun 25 or more the LoseAllGrasps hook lets the original run, so a
					// stunned bird drops what it holds.
					if (self.stun >= 25) {
						self.LoseAllGrasps();
					}
					// On the tick throw is first pressed, each held object is reported as put on
					// the ground and passed to ParasiticDroppedItem before release.
					if (self.inputWithDiagonals.Value.thrw && !self.lastInputWithDiagonals.Value.thrw) {
						for (int j = 0; j < self.grasps.Length; j++) {
							if (self.grasps[j] != null && self.grasps[j].grabbed != null) {
								self.room.socialEventRecognizer.CreaturePutItemOnGround(self.grasps[j].grabbed, self.vars().controller);
								self.vars().ParasiticDroppedItem(self, self.room, self.grasps[j].grabbed);
							}
						}
						int wasStun = self.stun;
						// Raising stun to 25 makes the LoseAllGrasps hook run the original; the
						// old value is put back, so a stun of 3 goes to 25 and back to 3.
						self.stun = 25;
						self.LoseAllGrasps();
						self.stun = wasStun;
					}
					// While a terrain point is held, the head is tied to it, bodyChunks[1] is kept
					// within 60 units of the head, the neck tip sits one unit from the head on the
					// side away from the point, and the jaws are held shut.
					if (!(self.vars().mirosbirdGrabbedTerrain is null)) {
						Main.ConnectChunkToPos(self.Head, (Vector2)self.vars().mirosbirdGrabbedTerrain, 10f, 1f, 0.5f, 1f);
						if (Custom.Dist(self.bodyChunks[1].pos, self.Head.pos) > 60f) {
							SharedPhysics.ConnectChunks(self.bodyChunks[1], self.Head, 60f, 0.5f, 1f, 1f);
						}
						self.neck.Tip.pos=(self.Head.pos - (Vector2)self.vars().mirosbirdGrabbedTerrain).normalized+self.Head.pos;
						self.jawSlamPause = 5;
						self.jawOpen = 0f;
						self.jawVel = 0f;
						if (self.inputWithDiagonals != null) {
							// Every chunk but the head is pushed 0.45 per tick along the input
							// direction, letting the body swing about the held point.
							foreach (BodyChunk bodyChunk in self.bodyChunks) {
								if (bodyChunk == self.Head) {
									continue;
								}
								bodyChunk.vel += new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y).normalized * 0.45f;
							}
						}
						// A fresh throw press lets go of the terrain point.
						if (self.inputWithoutDiagonals.HasValue && self.lastInputWithoutDiagonals.HasValue && self.inputWithoutDiagonals.Value.thrw && !self.lastInputWithoutDiagonals.Value.thrw)
							self.vars().mirosbirdGrabbedTerrain = null;
					}
				}
			}
		}
		/// <summary>
		/// The original runs for any creature not under parasite control, any non-Miros bird, or a
		/// controlled Miros bird with stun of 25 or more; otherwise the call is skipped and the
		/// bird keeps its grasps.
		/// </summary>
		public static void LoseAllGrasps(On.Creature.orig_LoseAllGrasps orig, Creature self) {
			if (!Main.isParasiteControlled(self) || !(self is MirosBird) || self.stun >= 25)
				orig.Invoke(self);
		}
		/// <summary>
		/// Replaces the neck update only under parasite control with both inputs present; otherwise
		/// the original runs.
		/// </summary>
		public static void MirosBirdNeckUpdate(On.MirosBird.orig_UpdateNeck orig, MirosBird self) {
			if (Main.isParasiteControlled(self) && self.inputWithDiagonals != null && self.lastInputWithDiagonals != null) {
				self.neck.Update();
				Vector2 aim = self.moveDir;
				if (self.safariControlled) {
					// Under safari control the stored aim replaces moveDir, normalized.
					aim = self.vars().aim.normalized;
				}
				for (int j = 0; j < self.neck.tChunks.Length; j++) {
					// With 5 neck chunks, index 2 gives 0.5, so its push along the body direction
					// is 2, between 3 at the base and 1 at the tip.
					float neckFraction = (float)j / (float)(self.neck.tChunks.Length - 1);
					self.neck.tChunks[j].vel *= 0.95f;
					self.neck.tChunks[j].vel.y -= self.neck.limp ? 0.7f : 0.1f;
					if (self.neck.backtrackFrom == -1f || self.neck.backtrackFrom > (float)j) {
						self.neck.tChunks[j].vel += Custom.DirVec(self.bodyChunks[0].pos, self.bodyChunks[1].pos) * Mathf.Lerp(3f, 1f, neckFraction);
					}
					// Velocity relative to the attached chunk is damped by 0.75, so the neck
					// follows the body while its own motion fades.
					self.neck.tChunks[j].vel -= self.neck.connectedChunk.vel;
					self.neck.tChunks[j].vel *= 0.75f;
					self.neck.tChunks[j].vel += self.neck.connectedChunk.vel;
				}
				self.neck.limp = !self.Consious;
				// neckShare is 0.5 normally and 0 while the neck backtracks, which moves all the
				// head-to-neck correction onto the head.
				float neckShare = (self.neck.backtrackFrom != -1f) ? 0f : 0.5f;
				// With jaws empty, the head and the last neck chunk are pulled to 6 units apart;
				// with a gap of 10 and neckShare 0.5 each moves 2 units. A held terrain point sets
				// the direction of this pull instead.
				if(self.grasps[0]==null) {
					Vector2 normalized = Extensions.vars(self).mirosbirdGrabbedTerrain is Vector2 grabPoint ? (grabPoint - self.Head.pos).normalized : Custom.DirVec(self.bodyChunks[4].pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
					float headGap = Vector2.Distance(self.bodyChunks[4].pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
					self.bodyChunks[4].pos -= (6f - headGap) * normalized * (1f - neckShare);
					self.bodyChunks[4].vel -= (6f - headGap) * normalized * (1f - neckShare);
					self.neck.tChunks[self.neck.tChunks.Length - 1].pos += (6f - headGap) * normalized * neckShare;
					self.neck.tChunks[self.neck.tChunks.Length - 1].vel += (6f - headGap) * normalized * neckShare;
					self.bodyChunks[4].vel += Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * 6f * (1f - neckShare);
					self.bodyChunks[4].vel += Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 1].pos, self.bodyChunks[4].pos) * 6f * (1f - neckShare);
					self.neck.tChunks[self.neck.tChunks.Length - 1].vel -= Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * 6f * neckShare;
					self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * 6f * neckShare;
				}
				// An unconscious bird leaves the neck half retracted with no grab target and skips
				// all steering.
				if(!self.Consious) {
					self.neck.retractFac = 0.5f;
					self.neck.floatGrabDest = null;
					return;
				}
				// Adding gravity back cancels it on the head, so steering alone positions it.
				self.Head.vel.y += self.gravity;
				Vector2 target = self.mainBodyChunk.pos + aim * 400f;
				float runMode = (self.legs[0].runMode + self.legs[1].runMode) / 2f;
				self.neck.retractFac = Mathf.Lerp(0.5f, 0.8f, runMode);
				// Running pulls the target from 400 to 200 units along aim, weighted by runMode to
				// the sixth power, so runMode 0.5 shifts it by under 2%.
				target = Vector2.Lerp(target, self.mainBodyChunk.pos + aim * 200f, Mathf.Pow(runMode, 6f));
				if (self.Blinded) {
					target = self.mainBodyChunk.pos + Custom.RNV() * UnityEngine.Random.value * 400f;
				}
				// The neck moves its grab target only without a terrain grip, and only when the
				// target is within 220 units and visible or the legs are running above 0.5.
				if (Extensions.vars(self).mirosbirdGrabbedTerrain is null && (Custom.DistLess(target, self.mainBodyChunk.pos, 220f) && self.room.VisualContact(target, self.Head.pos) || runMode > 0.5f)) {
					List<IntVector2> list = null;
					self.neck.MoveGrabDest(target, ref list);
				}
				else if (self.neck.backtrackFrom == -1f) {
					self.neck.floatGrabDest = null;
				}
				Vector2 toTarget = Custom.DirVec(self.Head.pos, target);
				// Empty jaws or non-player prey: the neck tip is pulled toward the target, with a
				// 6× pull on the head when empty. Holding a player: aiming down also drags the
				// player's chunk by toTarget over its mass, and aiming level or up only pulls the
				// neck harder.
				if (self.grasps[0] == null || !(self.grasps[0].grabbed is Player)) {
					self.neck.tChunks[self.neck.tChunks.Length - 1].vel += toTarget * neckShare * 1.2f;
					self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= toTarget * 0.5f * neckShare;
					if (self.grasps[0] == null) {
						self.Head.vel += toTarget * 6f * (1f - neckShare);
					}
				}
				else if (toTarget.y < 0f) {
					self.neck.tChunks[self.neck.tChunks.Length - 1].vel += toTarget * 2f * neckShare;
					self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= toTarget * 2f * neckShare;
					self.grasps[0].grabbedChunk.vel += toTarget / self.grasps[0].grabbedChunk.mass;
				}
				else {
					self.neck.tChunks[self.neck.tChunks.Length - 1].vel += toTarget * 4f * neckShare;
					self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= toTarget * 4f * neckShare;
				}
				// The braking radius is 80 with jawOpen at 0.5 or less and shrinks to 0 at 1;
				// jawOpen 0.75 gives 40. Braking grows from none at 80 units to full at 20.
				if (Custom.DistLess(self.Head.pos, target, 80f * Mathf.InverseLerp(1f, 0.5f, self.jawOpen))) {
					for (int i = 0; i < self.neck.tChunks.Length; i++) {
						self.neck.tChunks[i].vel -= toTarget * Mathf.InverseLerp(80f, 20f, Vector2.Distance(self.Head.pos, target)) * 8f * neckShare;
					}
				}
			}
            else
            {
				orig.Invoke(self);
            }
		}
	}
}
