/*
 * These hooks wrap game routines through an orig delegate and change how players for which
 * isParasite() holds, and creatures for which isParasiteControlled() holds, behave. In Player_Die
 * a parasite's death can hand control to its killer: the killer is marked controlled, the camera
 * moves to it, and the player is taken out of its room; other branches set Main.IsTrueGameOver.
 * The grab hooks share the two flags from parasiteCritGrabability, and GrabUpdate feeds held
 * creatures through eatMeat. The spider and DaddyLongLegs hooks swap AI steering for controller
 * input and report kills to Main.CreatureConsumed. The graphics hooks append two sprites whose
 * start index InitiateSprites stores in Main.parasiteStartSprite, and AddToContainer and
 * DrawSprites use that index.
 */
using UnityEngine;

namespace QuasaRen
{
	internal static partial class CreatureStuff
	{
		/// <summary>
		/// A carried player that is out of its room returns before orig, so it is not destroyed. A
		/// parasite first gets Main.IsTrueGameOver and zero deathchances, so the death-chance
		/// branch of Player_Die cannot spare it, and only then is destroyed.
		/// </summary>
		public static void PlyDestroy(On.Player.orig_Destroy orig, Player self)
		{
			if (self.vars() != null && self.vars().carrier != null && self.isOutOfRoom()) { return; }

			if (self.isParasite())
				{
					Main.IsTrueGameOver = true;
					self.vars().deathchances = 0;
					self.Die();
				}
			orig(self);
		}

		/// <summary>
		/// In co-op, a non-NPC, non-ghost parasite never reaches orig; Die runs instead. permaDead
		/// is set only if the player is still dead afterwards and not parasitizing, so a death that
		/// Player_Die turned into a possession (it resets dead to false) leaves permaDead unset.
		/// </summary>
		public static void Player_PermaDie(On.Player.orig_PermaDie orig, Player self)
		{
			if (self.isParasite() && ModManager.CoopAvailable && !self.isNPC && !self.playerState.isGhost)
			{
				Main.CustomLog("[JOLLY] Parasite Player " + self.playerState.playerNumber + " permadied?");
				self.Die();
				if (!self.isParasitizing() && self.dead)
				{
					self.playerState.permaDead = true;
				}
			}
			else orig(self);
		}

		/// <summary>
		/// When flag 0 from parasiteCritGrabability is true, the creature is dragged no matter what
		/// orig would return.
		/// </summary>
		public static Player.ObjectGrabability PlayerGrabability(On.Player.orig_Grabability orig, Player self, PhysicalObject obj)
		{
			if (obj is Creature && self.parasiteCritGrabability(obj as Creature)[0])
			{
				return Player.ObjectGrabability.Drag;
			}

			return orig(self, obj);
		}

		/// <summary>
		/// Flag 0 also makes the creature legal to hold without stunning it, in addition to
		/// whatever orig allows.
		/// </summary>
		public static bool IsCreatureLegalToHoldWithoutStun(On.Player.orig_IsCreatureLegalToHoldWithoutStun orig, Player self, Creature grabCheck)
		{
			return orig(self,grabCheck) || self.parasiteCritGrabability(grabCheck)[0];
		}
		/// <summary>
		/// Flag 1 marks the creature immune to grab stun. Because of the OR, a true result from
		/// orig still counts.
		/// </summary>
		public static bool IsCreatureImmuneToPlayerGrabStun(On.Player.orig_IsCreatureImmuneToPlayerGrabStun orig, Player self, Creature grabCheck)
		{
			return orig(self, grabCheck) || self.parasiteCritGrabability(grabCheck)[1];
		}

		/// <summary>
		/// Hands are checked in order 0 then 1. The first hand that holds a creature which
		/// canForceParasitize or canParasitizeMeatless, while pickup is pressed, takes over the
		/// whole update. It advances eatMeat and calls EatMeatUpdate for that hand.
		/// </summary>
		public static void GrabUpdate(On.Player.orig_GrabUpdate orig, Player self, bool eu)
		{
			for (int i = 0; i < 2; i++)
			{
				if (self.input[0].pckp && self.grasps[i] != null && self.grasps[i].grabbed is Creature && (((self.grasps[i].grabbed as Creature).canForceParasitize() || (self.grasps[i].grabbed as Creature).canParasitizeMeatless())))
				{
					self.eatMeat++;
					self.EatMeatUpdate(i);
					// Locking the back spear and back slug keeps the held pickup press from also
					// moving them while eating.
					if (self.spearOnBack != null)
					{
						self.spearOnBack.increment = false;
						self.spearOnBack.interactionLocked = true;
					}
					if ((ModManager.MSC || ModManager.CoopAvailable) && self.slugOnBack != null)
					{
						self.slugOnBack.increment = false;
						self.slugOnBack.interactionLocked = true;
					}
					// grasps[i] is checked again because EatMeatUpdate runs between the two
					// checks. The release test only runs when eatMeat is a multiple of 80: for
					// example, 79 becomes 80 and is tested, while 81 is not. The creature is
					// tossed once it has no meat left or the stomach is full.
					if (self.grasps[i] != null && self.eatMeat % 80 == 0 && ((self.grasps[i].grabbed as Creature).State.meatLeft <= 0 || self.FoodInStomach >= self.MaxFoodInStomach))
					{
						self.eatMeat = 0;
						self.wantToPickUp = 0;
						self.TossObject(i, eu);
						self.ReleaseGrasp(i);
						self.standing = true;
					}
					// Returning here skips orig, so normal grab handling, including the other
					// hand, does not run this tick.
					return;
				}
			}
			orig(self, eu);
		}

		public static void CreatureLookerUpdate(On.CreatureLooker.orig_Update orig, CreatureLooker self)
		{
			// orig runs first and its chosen lookCreature is then cleared, so a controlled
			// creature does not look at anything.
			orig(self);
			if (self.creature.isParasiteControlled())
			{
				self.lookCreature = null;
			}
		}
		public static void CreatureLookerReevaluateLookObject(On.CreatureLooker.orig_ReevaluateLookObject orig, CreatureLooker self, Tracker.CreatureRepresentation favorThisCreature, float bonus)
		{
			// A controlled creature skips reevaluation entirely, so nothing new is picked to look
			// at.
			if (self.creature.isParasiteControlled())
			{
				return;
			}
			orig(self, favorThisCreature, bonus);
		}


		public static void SpiderCrawl(On.Spider.orig_Crawl orig, Spider self)
		{
			// A controlled spider steers from input instead of AI. By default it gets a Standard
			// connection toward a point 400 units along the input vector; diagonal input (1,1)
			// targets pos + (400,400).
			if (self.isParasiteControlled() && self.inputWithDiagonals != null)
			{
				if (self.inputWithDiagonals.Value.AnyDirectionalInput)
				{
					self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 400f), 1);
					// The first of the four neighbouring tiles whose shortcut type is not DeadEnd
					// overrides the walk with a ShortCut connection on that tile. Later directions
					// are not checked.
					foreach (RWCustom.IntVector2 dir in RWCustom.Custom.fourDirections)
					{
						if (self.room.shortcutData(self.room.GetTilePosition(self.mainBodyChunk.pos) + dir).shortCutType != ShortcutData.Type.DeadEnd)
						{
							self.followingConnection = new MovementConnection(MovementConnection.MovementType.ShortCut, self.room.GetWorldCoordinate(self.room.GetTilePosition(self.mainBodyChunk.pos) + dir), self.room.GetWorldCoordinate(self.room.GetTilePosition(self.mainBodyChunk.pos) + dir), 1);
							break;
						}
					}
				}
				else
				{
					self.followingConnection = default(MovementConnection);
				}
				// A non-Standard connection resets outsideAccessibleCounter to 20 when it differs
				// from the last one, and it is moved along here. A Standard connection only moves
				// in the block further down.
				if (self.followingConnection.type != MovementConnection.MovementType.Standard)
				{
					if ((self.lastFollowingConnection != self.followingConnection))
					{
						self.outsideAccessibleCounter = 20;
					}
					if (self.followingConnection != default(MovementConnection))
					{
						self.lastFollowingConnection = self.followingConnection;
					}
					self.Move(self.followingConnection);
				}
				else if (self.followingConnection != default(MovementConnection))
				{
					self.lastFollowingConnection = self.followingConnection;
				}
				if (self.followingConnection != default(MovementConnection))
				{
					// Entering a shortcut records it and clears followingConnection. When this
					// spider leads its centipede, every other spider gets the same shortcut, so
					// the chain enters together.
					if (self.followingConnection.type == MovementConnection.MovementType.ShortCut || self.followingConnection.type == MovementConnection.MovementType.NPCTransportation)
					{
						self.enteringShortCut = self.followingConnection.StartTile;
						self.lastShortCut = self.followingConnection;
						self.followingConnection = default;
						if (self.centipede != null && self.centipede.FirstSpider == self)
						{
							for (int i = 0; i < self.centipede.spiders.Count; i++)
							{
								if (self.centipede.spiders[i] != self)
								{
									self.centipede.spiders[i].enteringShortCut = self.lastShortCut.StartTile;
									self.centipede.spiders[i].lastShortCut = self.lastShortCut;
									self.centipede.spiders[i].followingConnection = default(MovementConnection);
								}
							}
						}
					}
					else if (self.followingConnection.type == MovementConnection.MovementType.Standard || self.followingConnection.type == MovementConnection.MovementType.DropToFloor)
					{
						self.Move(self.followingConnection);
					}
				}
			}
			else orig(self);
		}

		public static void SpiderAttached(On.Spider.orig_Attached orig, Spider self)
		{
			// The prey's dead state is read before orig because orig may kill it. Only a kill that
			// happens during this call counts.
			bool wasDead = ((self.grasps[0].grabbed is Creature) ? (self.grasps[0].grabbed as Creature).dead : false);
			orig(self);
			if (self.centipede != null && self.centipede.FirstSpider.isParasiteControlled())
			{
				// A fresh kill that still has meat is credited to the lead spider's controller
				// through CreatureConsumed, and its meat is then set to zero.
				if (self.grasps[0] != null && self.grasps[0].grabbed is Creature && (self.grasps[0].grabbed as Creature).State.meatLeft > 0 && (self.grasps[0].grabbed as Creature).dead && !wasDead)
				{
					Main.CreatureConsumed(self.centipede.FirstSpider, self.grasps[0].grabbed,self.centipede.FirstSpider.vars().controller );
					(self.grasps[0].grabbed as Creature).State.meatLeft = 0;
				}
			}
		}

		public static bool SpiderTryToAttatch(On.Spider.orig_TryToAttatch orig, Spider self)
		{
			// Under control, prey is cleared on every call. Without the controller's pickup press
			// the method returns false and orig is never asked to attach.
			if (self.centipede.body.Count != 0 && self.centipede.FirstSpider.isParasiteControlled())
			{
				self.centipede.prey = null;
				if (!self.centipede.FirstSpider.vars().controller.input[0].pckp) return false;

				// With pickup pressed, the nearest creature chunk within 400 units becomes prey
				// before orig tries to attach.
				BodyChunk bodyChunk = self.room.getNearestCreatureBodyChunkTo(self.mainBodyChunk, 400f, false, false, default(Vector2), true, null);
				if (bodyChunk != null)
				{
					self.centipede.prey = bodyChunk.owner as Creature;
				}
			}
			return orig(self);
		}

		public static bool CanMaulCreature(On.Player.orig_CanMaulCreature orig, Player self, Creature crit)
		{
			// A parasite may not maul a creature it can force-parasitize, even when orig allows
			// it.
			return orig(self, crit) && !(self.isParasite() && crit.canForceParasitize());
		}

		public static bool Player_AllowGrabbingBatflys(On.Player.orig_AllowGrabbingBatflys orig, Player self)
		{
			// Parasites never grab batflies, whatever orig would say.
			if (self.isParasite()) return false;

			return orig(self);
		}

		
		public static void PlayerGraphicsInitialize(On.PlayerGraphics.orig_InitiateSprites orig, PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
		{
			// The index is removed first, so a graphics object that no longer qualifies keeps no
			// stale index for the draw and container hooks.
			Main.parasiteStartSprite.Remove(self);
			Main.CustomLog("roogm "+ self.owner.room);
			orig(self, sLeaser, rCam);
			// In a story session on cycle 0 without thefungus, the extra sprites are added only
			// when the story character is not a parasite. In every other case a parasite player
			// gets them.
			if (self.player.isParasite() && (!Main.thefungus && Main.storysession && Main.game.GetStorySession.saveState.cycleNumber == 0 ? !Main.game.StoryCharacter.isParasite() : true))
			{
				// The two sprites go at the old array length n: the mask at n and the cam light at
				// n+1. Both stay hidden until DrawSprites shows them, and AddToContainer with a
				// null container then places them.
				Main.parasiteStartSprite[self] = sLeaser.sprites.Length;
				sLeaser.sprites = sLeaser.sprites.ExtendSprites(2);

				sLeaser.sprites[Main.parasiteStartSprite[self]] = new FSprite("HeadA0ParasiteMask");
				sLeaser.sprites[Main.parasiteStartSprite[self] + 1] = new FSprite("FaceA0CamLight");
				sLeaser.sprites[Main.parasiteStartSprite[self]].isVisible = false;
				sLeaser.sprites[Main.parasiteStartSprite[self] + 1].isVisible = false;
				self.AddToContainer(sLeaser, rCam, null);
			}
		}
		public static void PlayerGraphicsDraw(On.PlayerGraphics.orig_DrawSprites orig, PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
		{
			// The cycle-0 parasite story case draws normally and only whitens face sprite 9. The
			// extra sprites are not touched.
			if(!Main.thefungus && Main.storysession && Main.game.GetStorySession.saveState.cycleNumber == 0 && Main.game.StoryCharacter.isParasite() && self.player.isParasite())
			{
				orig(self, sLeaser, rCam, timeStacker, camPos);
				sLeaser.sprites[9].color = Color.white;
				return;
			}
			// Non-parasites, parasites with DressMySlugcat data, and graphics without a stored
			// index fall back to orig alone.
			if (!(self.player.isParasite() && !self.DressMySlugcatHasData()) || !Main.parasiteStartSprite.ContainsKey(self)){orig(self, sLeaser, rCam, timeStacker, camPos); return; }


			// blink is zeroed before orig, so the face is drawn without blinking.
			self.blink = 0;
			orig(self, sLeaser, rCam, timeStacker, camPos);


			// Dead or stunned face elements are swapped for the default face, so the parasite's
			// face never shows those expressions.
			if (sLeaser.sprites[9].element.name.Contains("Dead") || sLeaser.sprites[9].element.name.Contains("Stunned"))
				sLeaser.sprites[9].element = Futile.atlasManager.GetElementWithName(self.DefaultFaceSprite(sLeaser.sprites[9].scaleX, 0));


			FSprite maskspr = sLeaser.sprites[3];
			// The mask copies position, visibility, alpha, scale and rotation from head sprite 3
			// only when that sprite's name is in one of the valid lists.
			if (Main.validmasksprites.ContainsAlt(maskspr.element.name) || Main.validpupmasksprites.ContainsAlt(maskspr.element.name))
			{
				sLeaser.sprites[Main.parasiteStartSprite[self]].SetPosition(maskspr.GetPosition());
				sLeaser.sprites[Main.parasiteStartSprite[self]].isVisible = maskspr.isVisible;
				sLeaser.sprites[Main.parasiteStartSprite[self]].alpha = maskspr.alpha;
				sLeaser.sprites[Main.parasiteStartSprite[self]].scaleX = maskspr.scaleX;
				sLeaser.sprites[Main.parasiteStartSprite[self]].scaleY = maskspr.scaleY;

				if (Main.validpupmasksprites.ContainsAlt(maskspr.element.name))
				{
					// For pup masks, the name after its first five characters is joined to "HeadA"
					// and "ParasiteMask". Other masks just append "ParasiteMask": "HeadA0" gives
					// "HeadA0ParasiteMask".
					sLeaser.sprites[Main.parasiteStartSprite[self]].element = Futile.atlasManager.GetElementWithName("HeadA" + maskspr.element.name.Substring(5) + "ParasiteMask");
				}
				else
				{
					sLeaser.sprites[Main.parasiteStartSprite[self]].element = Futile.atlasManager.GetElementWithName(maskspr.element.name + "ParasiteMask");
				}
				sLeaser.sprites[Main.parasiteStartSprite[self]].rotation = maskspr.rotation;

				// In AUTO jolly mode, the body colour times 0.895 also scales alpha. Alpha is
				// therefore forced back to 1 on the next line.
				Color maskColor = (RWCustom.Custom.rainWorld.options.jollyColorMode == Options.JollyColorMode.AUTO) ? SlugBase.DataTypes.PlayerColor.GetCustomColor(self, "Body") * 0.895f : SlugBase.DataTypes.PlayerColor.GetCustomColor(self, "Mask");
				maskColor.a = 1f;
				sLeaser.sprites[Main.parasiteStartSprite[self]].color = maskColor;
			}


			FSprite frsprite = sLeaser.sprites[9];
			if (Main.validfacesprites.ContainsAlt(frsprite.element.name))
			{
				// The cam light blinks in 25-tick halves: at timeinroom 60 (60 % 50 = 10) it is
				// hidden, and at 30 it is shown.
				if (self.player.vars().timeinroom % 50 < 25)
				{
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].isVisible = false;
				}
				else
				{
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].SetPosition(frsprite.GetPosition());
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].isVisible = frsprite.isVisible;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].alpha = frsprite.alpha;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].scaleX = frsprite.scaleX;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].scaleY = frsprite.scaleY;
					// A name containing "PFace" drops its first character, so "PFaceA0" becomes
					// "FaceA0CamLight".
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].element = Futile.atlasManager.GetElementWithName((frsprite.element.name.Contains("PFace")? frsprite.element.name.Substring(1) : frsprite.element.name) + "CamLight");
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].rotation = frsprite.rotation;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].anchorX = frsprite.anchorX;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].anchorY = frsprite.anchorY;
					sLeaser.sprites[Main.parasiteStartSprite[self] + 1].color = SlugBase.DataTypes.PlayerColor.GetCustomColor(self, "Eye Light");
				}
			}

		}

		public static void PlayerGraphicsAddToContainer(On.PlayerGraphics.orig_AddToContainer orig, PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner)
		{
			// The extras are added after orig. A null container falls back to Midground. The mask
			// goes behind face sprite 9 and the cam light in front of it.
			orig(self,sLeaser,rCam, newContatiner);
			if (self.player.isParasite() && Main.parasiteStartSprite.ContainsKey(self)) {
				if (newContatiner == null)
				{
					newContatiner = rCam.ReturnFContainer("Midground");
				}
				newContatiner.AddChild(sLeaser.sprites[Main.parasiteStartSprite[self]]);
				newContatiner.AddChild(sLeaser.sprites[Main.parasiteStartSprite[self] + 1]);
				sLeaser.sprites[Main.parasiteStartSprite[self]].MoveBehindOtherNode(sLeaser.sprites[9]);
				sLeaser.sprites[Main.parasiteStartSprite[self]+1].MoveInFrontOfOtherNode(sLeaser.sprites[9]);
			}
		}

		public static void Player_Die(On.Player.orig_Die orig, Player self)
		{
			// Only a living parasite takes this path; anything else just runs orig.
			if (!self.dead && self.isParasite())
			{
				Main.ParasiteVariables paravars = self.vars();
				// Once a true game over is flagged outside co-op, the death proceeds normally.
				if (Main.IsTrueGameOver && !ModManager.CoopAvailable)
				{
					orig(self);
				}
				else if (self.Malnourished || self.abstractCreature.InDen)
				{
					Main.IsTrueGameOver = true;
					orig(self);
				}
				else
				{
					// Without a kill tag, the creature holding the player through dangerGrasp
					// becomes the killer.
					if (self.killTag == null)
					{
						if (self.dangerGrasp != null && self.dangerGrasp.grabber != null)
						{
							self.SetKillTag(self.dangerGrasp.grabber.abstractCreature);
						}
					}
					Main.CustomLog("test");
					// Possession needs a realized killer that is not isUnPossessableThroughDeath.
					// A killer already under control ends the game instead.
					if (self.killTag != null && self.killTag.realizedCreature != null && !self.killTag.isUnPossessableThroughDeath())
					{
						if (self.killTag.isParasiteControlled())
						{
							Main.IsTrueGameOver = true;
							orig(self);
						}
						else
						{

							// The killer lets go of everything, so it no longer holds the player
							// body that is about to be removed.
							if (self.killTag.realizedCreature.grasps != null)
							{
								Player_RemoveFromGrasps(self, self.killTag.realizedCreature);
								self.dangerGrasp = null;
							}
							if (self.room != null)
							{
								self.room.PlaySound(SoundID.Daddy_Digestion_Init, 0f, 1f, 1f);
							}
							self.killTag.controlled = true;
							paravars.setControlled(self.killTag);
							self.LoseAllGrasps();
							// StowawayBug is exempt from making every grasp drop the player.
							if (self.killTag.creatureTemplate.type != DLCSharedEnums.CreatureTemplateType.StowawayBug) self.AllGraspsLetGoOfThisObject(true);
							if (self.slugOnBack != null && self.slugOnBack.slugcat != null)
							{
								self.slugOnBack.DropSlug();
							}
							if (self.spearOnBack != null && self.spearOnBack.spear != null)
							{
								self.spearOnBack.DropSpear();
							}
							if (self.killTag.abstractAI != null && self.killTag.abstractAI.RealAI != null && self.killTag.abstractAI.RealAI.tracker != null)
							{
								self.killTag.abstractAI.RealAI.tracker.ForgetCreature(self.abstractCreature);
							}
							// Stun and dead are reset, and return skips orig, so the player never
							// actually dies. It is removed from play while the killer is
							// controlled.
							self.stun = 0;
							self.dead = false;
							RoomCamera plycam = Main.GetMyCameraOrUnused(self.abstractCreature);
							if (plycam != null && plycam.followAbstractCreature == self.abstractCreature)
							{
								plycam.followAbstractCreature = self.killTag;
							}
							// The abstract room is read before RemoveFromRoom, so the abstract
							// entity is removed from the room it was in.
							AbstractRoom plyabsrm = self.room.abstractRoom;

							self.RemoveFromRoom();
							plyabsrm.RemoveEntity(self.abstractCreature);
							return;
						}
					}
					else
					{
						Main.CustomLog("death chance test");
						// With death chances left and a cooldown of 0 or less, the cooldown is set
						// to 3 and orig is not called, so the player survives. A cooldown above 0
						// ends the game.
						if (self.vars().deathchances > 0)
						{
							if (self.isParasite())
							{
								if (self.vars().deathchancecooldown <= 0)
								{
									self.vars().deathchancecooldown = 3;
									Main.CustomLog("death chance test1");
								}
								else
								{
									Main.IsTrueGameOver = true;
									orig(self);
								}
							}
							else
							{
								Main.IsTrueGameOver = true;
								orig(self);
							}
						}
						else
						{
							Main.IsTrueGameOver = true;
							orig(self);
						}
					}
				}
			}
			else
				orig(self);


		}

		public static bool FollowedByCamera(On.AbstractCreature.orig_FollowedByCamera orig, AbstractCreature self, int cameraNumber)
		{
			// The result of orig is returned unchanged; controlled creatures only log it.
			bool followed = orig.Invoke(self, cameraNumber);
			if (self.isParasiteControlled())
			{
				Main.CustomLog("parasite followed by cam: " + followed);
			}
			return followed;
		}

		public static void Player_RemoveFromGrasps(Player self, Creature creature)
		{
			// Every non-null grasp of the given creature is released.
			foreach (Creature.Grasp grasp in creature.grasps)
			{
				if (grasp != null)
				{
					grasp.Release();
				}
			}
		}

		public static void DLLEat(On.DaddyLongLegs.orig_Eat orig, DaddyLongLegs self, bool eu)
		{
			bool ateController = false;
			// The loop runs backwards, so RemoveAt does not skip the next entry.
			for (int i = self.eatObjects.Count - 1; i >= 0; i--)
			{
				if (self.eatObjects[i].progression > 1f)
				{
					// When the controller player is fully eaten and possession is enabled, the DLL
					// forgets it, all tentacles return to locomotion, and the player leaves the
					// eat list and its room. The DLL stays controlled.
					if (Main.config.dllCanBePossessed.Value && self.eatObjects[i].chunk.owner is Player && self.abstractCreature.isParasiteControlled() && self.vars().controller == self.eatObjects[i].chunk.owner)
					{
						Player play = self.eatObjects[i].chunk.owner as Player;
						Main.CustomLog(play); 
						Main.CustomLog(play.abstractCreature); 
					
						AbstractCreature absply = play.abstractCreature;
						self.AI.tracker.ForgetCreature(absply);

						for (int v = 0; v < self.tentacles.Length; v++)
						{
							self.tentacles[v].neededForLocomotion = true;
							self.tentacles[v].SwitchTask(DaddyTentacle.Task.Locomotion);
						}
						self.eatObjects.RemoveAt(i);
						play.ChangeCollisionLayer(1);
						play.RemoveFromRoom();
						absply.Room.RemoveEntity(absply);
					
						self.abstractCreature.controlled = true;
						ateController = true;
					}
					else if (self.eatObjects[i].chunk.owner is Creature && self.abstractCreature.isParasiteControlled())
					{
						Creature eaten = self.eatObjects[i].chunk.owner as Creature;
						Main.CreatureConsumed(self, eaten, self.vars().controller);
					}
				}
				else
				{
					float prog = self.eatObjects[i].progression;
					// While eating is in progress, a controlled DLL tags the eaten creature as its
					// own kill.
					if ((self.eatObjects[i].chunk.owner is Creature) && self.isParasiteControlled())
					{
						(self.eatObjects[i].chunk.owner as Creature).SetKillTag(self.abstractCreature);
					}
					
					// A parasite player being eaten takes control of the DLL only on ticks where
					// progression lies between 0.47 and 0.48. The DLL is stunned for at least 70
					// ticks, and the camera switches to it.
					if (Main.config.dllCanBePossessed.Value && prog > 0.47f && prog < 0.48f)
					{
						if (self.eatObjects[i].chunk.owner is Player && ((self.eatObjects[i].chunk.owner as Player)).isParasite())
						{
							Player player = self.eatObjects[i].chunk.owner as Player;
							player.vars().setControlled(self);
							self.stun = Mathf.Max(self.stun, 70);
							RoomCamera mycam = Main.GetMyCameraOrUnused(self.abstractCreature);
							if (mycam != null && mycam.followAbstractCreature == player.abstractCreature)
							{
								mycam.followAbstractCreature = self.abstractCreature;
							}
						}
					}
				}
			}

			orig(self, eu);
			// Resetting digestingCounter after orig applies only when the controller itself was
			// eaten this call.
			if (ateController) self.digestingCounter = 0;
		}

		public static void DLLTentacleLookForCreaturesToHunt(On.DaddyTentacle.orig_LookForCreaturesToHunt orig, DaddyTentacle self)
		{
			// A controlled DLL hunts only while at least one tentacle already has the Grabbing
			// task.
			if (self.daddy.isParasiteControlled() && self.daddy.TentaclesWithTask(DaddyTentacle.Task.Grabbing).Count == 0)
			{
				return;
			}
			orig(self);
		}

		public static void DLLTentacleLookForSoundsToExamine(On.DaddyTentacle.orig_LookForSoundsToExamine orig, DaddyTentacle self)
		{
			// A controlled DLL's tentacles never go to examine sounds.
			if (self.daddy.isParasiteControlled())
			{
				return;
			}
			orig(self);
		}


	}
}
