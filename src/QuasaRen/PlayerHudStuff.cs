/*
 * Draws HUD effects for one player while that player controls a host creature: an arrow with a
 * glow pointing at the host, a light silhouette over the player's body, a tinted full-screen
 * movement-vision overlay, fading blips for heard sounds, and touch markers for tentacled or
 * grabbing hosts. Update runs once per game tick and decides from Main.isParasitizing and
 * player.vars() which elements show. It also advances the nested effect objects. Draw only
 * interpolates their positions between ticks with timeStacker. All sprites live in
 * hud.fContainers[1], and each nested effect removes its own sprites from that container when it
 * is discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RWCustom;
using MoreSlugcats;
using Music;
using Random = UnityEngine.Random;
using Menu;
using Smoke;
using System.Runtime.CompilerServices;

namespace QuasaRen
{
    public class PlayerHudStuff : HUD.HudPart
    {
        /// <summary>
        /// Every sprite starts hidden, and Update turns each one on as needed. The AddChild order
        /// sets the stacking: the hologram is lowest, then the overlay, then the arrow, with the
        /// glow drawn last and therefore on top.
        /// </summary>
        public PlayerHudStuff(HUD.HUD hud, AbstractCreature associatedPlayer) : base(hud)
        {
            player = associatedPlayer;

            // Kept in a field so the nested effect classes add their sprites to this same layer.
            this.container = hud.fContainers[1];

            arrow = new("Multiplayer_Arrow");

            arrow.scale = 1f;
            arrow.alpha = 1f;
            arrow.isVisible = false;
            // The glow is tinted to the arrow's colour in Update and kept at 0.4 of the arrow's
            // alpha.
            gradient = new("Futile_White");
            gradient.scale = 2f;
            gradient.shader = hud.rainWorld.Shaders["FlatLight"];
            gradient.alpha = 0.4f;
            gradient.isVisible = false;

            hologram = new("Futile_White");
            hologram.scale = 30f;
            hologram.shader = hud.rainWorld.Shaders["BlindSilhouette"];
            hologram.alpha = 0f;
            hologram.isVisible = false;

            movementvisionbackground = new("Futile_White");
            // Scaled to the screen size and centred, so it covers the whole screen; while
            // parasitizing, Update moves its centre to the player's body on screen.
            movementvisionbackground.scaleX = hud.rainWorld.screenSize.x;
            movementvisionbackground.scaleY = hud.rainWorld.screenSize.y;
            movementvisionbackground.SetPosition(new Vector2(hud.rainWorld.screenSize.x / 2f, hud.rainWorld.screenSize.y / 2f));
            movementvisionbackground.shader = hud.rainWorld.Shaders["MovementVision"];
            // Replaced by 1 - fluidness in Update whenever the overlay is shown.
            movementvisionbackground.alpha = 0.25f;
            movementvisionbackground.color = Custom.hexToColor("FFB459");
            movementvisionbackground.isVisible = false;
            

            this.container.AddChild(hologram);
            this.container.AddChild(movementvisionbackground);
            this.container.AddChild(arrow);
            this.container.AddChild(gradient);
        }

        /// <summary>
        /// Runs every frame and only repositions sprites, blending last-tick and current-tick
        /// positions; visibility and alpha change only in Update.
        /// </summary>
        public override void Draw(float timeStacker)
        {
            if (visualizeSounds.Count != 0)
            {
                for (int i = visualizeSounds.Count - 1; i >= 0; i--)
                {
                    VisualHeardSound visualizeSound = visualizeSounds[i];
                    visualizeSound.DrawNew(timeStacker);
                }
            }
            if (touchSensation != null)
            {
                touchSensation.DrawNew(timeStacker);
            }
        }
        
        public override void Update()
        {
            // parasitizing holds when there is a realized player who is in a host; every
            // later block that reads player.vars() relies on it or on a fresh isParasitizing
            // check.
            bool parasitizing = player != null && player.realizedCreature != null && Main.isParasitizing(player);
            // Set only for centipede hosts in a room. It is how far the host's averaged body moved
            // this tick, divided by 9. For example, a move of 4.5 units gives 0.5, so the overlay
            // alpha becomes 0.5.
            float fluidness = 0f;
            bool movementVision = false;
            if (parasitizing)
            {
                Creature creature = player.vars().ctrledreal;
                // World position minus camera 0's position gives the screen position that both the
                // overlay and the hologram use.
                Vector2 bodyScreenPos = player.realizedCreature.mainBodyChunk.pos - Main.game.cameras[0].pos;

                if (creature is not null and Centipede cnt && cnt.room is not null)
					fluidness = Vector2.Distance(Main.AverageLastPos(creature), Main.AveragePos(creature)) / 9f;

				movementvisionbackground.SetPosition(bodyScreenPos);
                
				if (creature is not null)
                {
					movementVision = creature.MovementBasedVision();
                    // A nonzero CreatureLight value is used directly as the hologram's scale.
                    if (creature.CreatureLight() != 0f)
                    {
                        hologram.isVisible = true;
                        hologram.SetPosition(bodyScreenPos);
                        hologram.scale = creature.CreatureLight();

                        bool blind = creature.IsCompletelyBlind();
                        // The target alpha is 0.35 for a completely blind host. A conscious,
                        // unblinded host standing where room darkness exceeds 0.15 gets darkness *
                        // 0.68 instead (darkness 0.5 gives 0.34). Main.Approach moves toward the
                        // target using step arguments 0.045 and 0.095. In every other case the
                        // alpha drops 0.11 per tick, so 0.68 reaches 0 in 7 ticks.
                        if ((creature.Consious && !creature.Blinded && creature.room is not null && creature.room.Darkness(creature.mainBodyChunk.pos) > 0.15f) || blind)
                            hologram.alpha = Main.Approach(hologram.alpha, blind ? 0.35f : blind ? 0.68f : creature.room.Darkness(creature.mainBodyChunk.pos) * 0.68f, 0.045f, 0.095f);
                        else 
                            hologram.alpha = Mathf.Max(hologram.alpha - 0.11f, 0f);
                    }
                    else
                    {
                        hologram.isVisible = false;
                    }
                }
			}
			else
			{
				// Resetting alpha makes the hologram fade in from zero the next time a host is
				// controlled.
				hologram.isVisible = false;
				hologram.alpha = 0f;
			}

			// The loop runs backwards because blips are removed during it. Update() is called
			// first in the condition, so every blip advances even on the tick it is dropped. A
			// false parasitizing short-circuits before player.vars() is read.
			if (visualizeSounds.Count != 0)
			{
				for (int i = visualizeSounds.Count - 1; i >= 0; i--)
				{
					VisualHeardSound visualizeSound = visualizeSounds[i];
					// A blip goes when it expires, when control ends, or when the controlled host
					// is not completely blind.
					if (visualizeSound.Update() || parasitizing == false || !Main.isParasitizing(player) || (player.vars().ctrledreal != null && !player.vars().ctrledreal.IsCompletelyBlind()))
					{
						visualizeSound.sprite.RemoveFromContainer();
						visualizeSounds.Remove(visualizeSound);
					}
				}
			}

			// The overlay is shown only in a single-player game with a host that uses
			// movement-based vision.
			if (movementVision && Main.game.Players.Count == 1)
            {
                movementvisionbackground.isVisible = true;
                movementvisionbackground.alpha = 1f - fluidness;
            }
            else
            {
                movementvisionbackground.isVisible = false;
            }

            // vv touch sensation for blind creatures vv
            if (touchSensation is null)
            {
                // A touch sensation is built for DaddyLongLegs, StowawayBug and TentaclePlant
                // hosts, and for centipedes with movement vision. It stays bound to the creature
                // it was built with.
                if (parasitizing && player.vars().ctrledreal is not null 
                    && ((player.vars().ctrledreal is DaddyLongLegs or StowawayBug or TentaclePlant) || (player.vars().ctrledreal is Centipede && player.vars().ctrledreal.MovementBasedVision())))
                {
                    touchSensation = new(this, player.vars().ctrledreal);
                }
            }
            else
            {
                // When the same condition fails, its sprites are removed and the field is cleared,
                // so a later qualifying host gets a fresh instance.
                if (!(parasitizing && (player.vars().ctrledreal is DaddyLongLegs or StowawayBug or TentaclePlant || (player.vars().ctrledreal is Centipede && player.vars().ctrledreal.MovementBasedVision()))))
                {
                    touchSensation.RemoveSprites();
                    touchSensation = null;
                }
                else
                {
                    touchSensation.Update();
                }
            }

            // With the arrows option on, this block does nothing, so the arrow and glow keep
            // whatever state they already had.
            if (Main.config.noPlayerArrows.Value)
            {

            }
            else if (parasitizing)
            {
                // A host travelling through a shortcut is found through the vessel that carries
                // it, and the arrow then targets that vessel's tile.
                ShortcutHandler.ShortCutVessel shortCutVessel = null;
                foreach (ShortcutHandler.ShortCutVessel vessel in Main.game.shortcuts.transportVessels)
                {
                    if (vessel.creature.abstractCreature == player.vars().controlling)
                    {
                        shortCutVessel = vessel;
                        break;
                    }
                }

                Creature host = player.vars().ctrledreal;
                // Hidden when there is no host, or when the host is not in a shortcut and not in
                // camera 0's room.
                if (host is null || (shortCutVessel is null && (host.room is null || host.room != Main.game.cameras[0].room)))
                {
                    arrow.alpha = 0f;
                    gradient.alpha = 0f;
                    arrow.isVisible = false;
                    gradient.isVisible = false;
                }
                else
                {
                    // Edge checks run in order: top, then right, then left. Only the default case
                    // lifts the arrow above its target, by 15 for a vessel and 45 for a host. The
                    // clamp then keeps it 30 px inside the screen. For example, on a 1366 by 768
                    // screen a target at (1400, 300) gets rotation -90 and is clamped to (1336,
                    // 300).
                    Vector2 arrowPos = (shortCutVessel is not null ? Main.game.cameras[0].room.MiddleOfTile(shortCutVessel.pos) : host.mainBodyChunk.pos) - Main.game.cameras[0].pos;
                    if (arrowPos.y > Main.game.rainWorld.screenSize.y - 30f)
                    {
                        arrow.rotation = 180f;
                    }
                    else if (arrowPos.x > Main.game.rainWorld.screenSize.x - 30f)
                    {
                        arrow.rotation = -90f;
                    }
                    else if (arrowPos.x < 30f)
                    {
                        arrow.rotation = 90f;
                    }
                    else
                    {
                        arrow.rotation = 0f;
                        arrowPos += new Vector2(0f, shortCutVessel is not null ? 15f : 45f);
                    }
                    arrowPos = Main.Vector2Clamp(arrowPos, new Vector2(30f, 30f), new Vector2(Main.game.rainWorld.screenSize.x - 30f, Main.game.rainWorld.screenSize.y - 30f));
                    arrow.SetPosition(arrowPos);
                    arrow.color = player.realizedCreature.ShortCutColor();
                    arrow.isVisible = true;
                    gradient.SetPosition(arrowPos);
                    gradient.color = arrow.color;
                    gradient.isVisible = true;
                    // The arrow fades in 0.01 per tick, taking 100 ticks from zero. Hiding it
                    // resets the alpha to 0, so each reappearance fades in again.
                    arrow.alpha = Mathf.Min(arrow.alpha + 0.01f, 1f);
                    // Gradient alpha stays at 0.4 of the arrow's alpha.
                    gradient.alpha = arrow.alpha * 0.4f;
                }
            }
            else
            {
                arrow.alpha = 0f;
                gradient.alpha = 0f;
                arrow.isVisible = false;
                gradient.isVisible = false;
            }
        }

        /// <summary>
        /// Adds a blip only when the position lies inside the rectangle that camera 0 shows. It
        /// does not check canVisualizeSounds itself. A null colour leaves the sprite's default
        /// colour.
        /// </summary>
        public void HeardSound(Room room, Vector2 position, BodyChunk chunk)
        {
            if (!(position.x - Main.game.cameras[0].pos.x < 0f || position.x - Main.game.cameras[0].pos.x > Main.game.rainWorld.screenSize.x ||
                position.y - Main.game.cameras[0].pos.y < 0f || position.y - Main.game.cameras[0].pos.y > Main.game.rainWorld.screenSize.y))
                visualizeSounds.Add(new(this, chunk, position, room, null));
        }

        /// <summary>
        /// True only while the player controls a conscious, completely blind host in camera 0's
        /// room whose real AI has a noiseTracker and implements IAINoiseReaction. The null checks
        /// come before each dereference they guard.
        /// </summary>
        public bool canVisualizeSounds
        {
            get
            {
                return Main.isParasitizing(player) && player.vars().ctrledreal != null && Main.game.cameras[0].room == player.vars().ctrledreal.room && player.vars().ctrledreal.Consious && player.vars().ctrledreal.IsCompletelyBlind() && player.vars().controlling.abstractAI != null && player.vars().controlling.abstractAI.RealAI != null && player.vars().controlling.abstractAI.RealAI.noiseTracker != null && player.vars().controlling.abstractAI.RealAI is IAINoiseReaction && player.vars().ctrledreal.room != null;
            }
        }

        /// <summary>
        /// One expanding, fading blip marking a heard sound, owned by a PlayerHudStuff and drawn in
        /// its container.
        /// </summary>
        public class VisualHeardSound
        {
            /// <summary>
            /// position is the fixed point of origin. pos and lastPos start there so the first
            /// interpolated draw does not jump.
            /// </summary>
            public VisualHeardSound(PlayerHudStuff owner, BodyChunk source, Vector2 position, Room room, Color? color)
            {
                this.source = source;
                this.position = position;
                pos = position;
                lastPos = position;
                this.room = room;
                this.owner = owner;

                sprite = new("Futile_White");
                // Starts invisible at scale 0, and Update grows and fades it from there.
                sprite.scale = 0f;
                sprite.shader = owner.hud.rainWorld.Shaders["BlindSilhouette"];
                sprite.alpha = 0f;
                if (color != null) sprite.color = color.Value;
                sprite.isVisible = true;
                owner.container.AddChild(sprite);
            }

            public void DrawNew(float timeStacker)
            {
                sprite.SetPosition(Vector2.Lerp(lastPos, pos, timeStacker) - Main.game.cameras[0].pos);
            }

            /// <summary>
            /// Returns true when the blip should be removed: lifetime has reached 40 or camera 0
            /// has left its room. Lifetime gains 1.45 per tick, so a blip lasts 28 ticks. Alpha is
            /// 1 - lifetime/40, so after 10 ticks (lifetime 14.5) it is about 0.64. Scale closes
            /// 7.5% of the gap to 18 each tick.
            /// </summary>
            public bool Update()
            {
                lastPos = pos;
                if (!(lifetime < 40f && room == Main.game.cameras[0].room)) return true;
                else
                {
                    // pos follows the source chunk only while its owner is in camera 0's room, and
                    // DrawNew uses pos each frame.
                    if (source != null && source.owner.room == Main.game.cameras[0].room)
                        pos = source.pos;
                    sprite.SetPosition(position - Main.game.cameras[0].pos);
                    lifetime += 1.45f;
                    sprite.scale = Mathf.Lerp(sprite.scale, 18f, 0.075f);
                    sprite.alpha = 1f - lifetime / 40f;
                    return false;
                }
            }

            public PlayerHudStuff owner;
            public BodyChunk source;
            public Vector2 position;
            public Vector2 pos;
            public Vector2 lastPos;
            public Room room;
            public FSprite sprite;
            public float lifetime = 0f;
        }

        /// <summary>
        /// A marker over a moving object that brightens with the object's speed. It is sized from
        /// the object's chunk connections and coloured with movementclr.
        /// </summary>
        public class VisualMovement
        {
            public VisualMovement(PlayerHudStuff owner, PhysicalObject source)
            {
                this.source = source;
                this.owner = owner;
                this.room = source.room;

                sprite = new("Futile_White");
                sprite.scale = 0f;
                sprite.shader = owner.hud.rainWorld.Shaders["BlindSilhouette"];
                sprite.alpha = 0f;
                sprite.isVisible = true;
                sprite.color = movementclr;
                owner.container.AddChild(sprite);
            }

            public void DrawNew(float timeStacker)
            {
                sprite.SetPosition(Vector2.Lerp(lastPos, pos, timeStacker) - Main.game.cameras[0].pos);
            }

            /// <summary>
            /// Returns true to request removal when the source is slated for deletion or when
            /// either its starting room or its current room is not camera 0's room. Alpha is the
            /// averaged movement divided by 9, so a 3-unit move gives about 0.33. It is forced to 0
            /// while visualizerIsMoving is set.
            /// </summary>
            public bool Update(bool visualizerIsMoving)
            {
                lastPos = pos;
                if (source.slatedForDeletetion || room != Main.game.cameras[0].room || source.room != Main.game.cameras[0].room) return true;
                else
                {
                    Vector2 center = Main.AveragePos(source);
                    pos = center;
                    sprite.scale = source.RadiusFromChunkConnections() * 0.65f;
                    if (visualizerIsMoving) sprite.alpha = 0f;
                    else sprite.alpha = Vector2.Distance(Main.AverageLastPos(source), center) / 9f;
                    return false;
                }
            }

            public PlayerHudStuff owner;
            public PhysicalObject source;
            public Room room;
            public FSprite sprite;
            public Vector2 pos = new();
            public Vector2 lastPos = new();
            public float scale = 0f; 
        }

        /// <summary>
        /// Shows where a blind host's limbs touch or grab. It holds one sprite per tentacle for
        /// DaddyLongLegs, one per head for StowawayBug, two (first and last body chunk) for
        /// Centipede and one for TentaclePlant. Markers for grasps held on the host are kept in
        /// grabbedSensations.
        /// </summary>
        public class BlindCreatureTouchSensation
        {
            public BlindCreatureTouchSensation(PlayerHudStuff hudstuff, Creature creature)
            {
                this.creature = creature;
                this.hudstuff = hudstuff;
                if (creature is DaddyLongLegs longLegs)
                {
                    sprites = new FSprite[longLegs.tentacles.Length];
                    for (int i = 0; i < sprites.Length; i++)
                    {
                        sprites[i] = new("Futile_White");
                        sprites[i].scale = 7f;
                        sprites[i].shader = hudstuff.hud.rainWorld.Shaders["BlindSilhouette"];
                        sprites[i].alpha = 0f;
                        hudstuff.container.AddChild(sprites[i]);
                    }
                    // Only the DaddyLongLegs case tracks prehensile blending, so prehensilelerp
                    // stays null for the other types.
                    prehensilelerp = new float[sprites.Length];
                }
                else if (creature is StowawayBug lobster)
                {
                    sprites = new FSprite[lobster.heads.Length];
                    for (int i = 0; i < sprites.Length; i++)
                    {
                        sprites[i] = new("Futile_White");
                        sprites[i].scale = 8f;
                        sprites[i].shader = hudstuff.hud.rainWorld.Shaders["BlindSilhouette"];
                        sprites[i].alpha = 0f;
                        hudstuff.container.AddChild(sprites[i]);
                    }
                }
                else if (creature is Centipede)
                {
                    sprites = new FSprite[2];
                    for (int i = 0; i < sprites.Length; i++)
                    {
                        sprites[i] = new("Futile_White");
                        sprites[i].scale = 8f;
                        sprites[i].shader = hudstuff.hud.rainWorld.Shaders["BlindSilhouette"];
                        sprites[i].alpha = 0f;
                        hudstuff.container.AddChild(sprites[i]);
                    }
                }
                else if (creature is TentaclePlant)
                {
                    sprites = new FSprite[1];
                    sprites[0] = new("Futile_White");
                    sprites[0].scale = 8f;
                    sprites[0].shader = hudstuff.hud.rainWorld.Shaders["BlindSilhouette"];
                    sprites[0].alpha = 0f;
                    hudstuff.container.AddChild(sprites[0]);
                }

                // Sized to match sprites, one grab-blend value per marker; the owner builds this
                // class only for the four handled types.
                grablerp = new float[sprites.Length];
            }

            /// <summary>
            /// Interpolates each marker to its limb tip: the last tChunk of a tentacle, a head's
            /// Tip, the centipede's end chunks, or the plant's main chunk.
            /// </summary>
            public void DrawNew(float timeStacker)
            {
                if (creature is DaddyLongLegs longLegs)
                {
					for (int i = 0; i < longLegs.tentacles.Length; i++)
					{
						sprites[i].SetPosition(Vector2.Lerp(longLegs.tentacles[i].tChunks[longLegs.tentacles[i].tChunks.Length - 1].lastPos, longLegs.tentacles[i].tChunks[longLegs.tentacles[i].tChunks.Length - 1].pos, timeStacker) - Main.game.cameras[0].pos);
					}
				}
                else if (creature is StowawayBug lobster)
                {
					for (int i = 0; i < lobster.heads.Length; i++)
                    {
                        sprites[i].SetPosition(Vector2.Lerp(lobster.heads[i].Tip.lastPos, lobster.heads[i].Tip.pos, timeStacker) - Main.game.cameras[0].pos);
                    }
                }
                else if (creature is Centipede cnt)
                {
                    sprites[0].SetPosition(Vector2.Lerp(cnt.bodyChunks[0].lastPos, cnt.bodyChunks[0].pos, timeStacker) - Main.game.cameras[0].pos);
                    sprites[1].SetPosition(Vector2.Lerp(cnt.bodyChunks[cnt.bodyChunks.Length - 1].lastPos, cnt.bodyChunks[cnt.bodyChunks.Length - 1].pos, timeStacker) - Main.game.cameras[0].pos);
                }
                else if (creature is TentaclePlant plant)
                {
                    sprites[0].SetPosition(Vector2.Lerp(plant.mainBodyChunk.lastPos, plant.mainBodyChunk.pos, timeStacker) - Main.game.cameras[0].pos);
                }

                if (grabbedSensations.Count != 0)
                {
                    for (int i = 0; i < grabbedSensations.Count; i++)
                    {
                        grabbedSensations[i].Draw(timeStacker);
                    }
                }
            }

            /// <summary>
            /// Per tick, this sets each marker's alpha, colour and scale from the host's state,
            /// then syncs and updates the grabbed-by markers.
            /// </summary>
            public void Update()
            {
                if (creature is DaddyLongLegs longLegs)
                {
					for (int i = 0; i < longLegs.tentacles.Length; i++)
					{
						sprites[i].SetPosition(longLegs.tentacles[i].tChunks[longLegs.tentacles[i].tChunks.Length - 1].pos - Main.game.cameras[0].pos);
						// A tentacle shows while the host is conscious and in a room, and either
						// its last chunk does not have chunksStickSounds >= 0 without a grabChunk,
						// or its task is prehensile.
						if (longLegs.Consious && longLegs.room != null && (!(longLegs.tentacles[i].chunksStickSounds[longLegs.tentacles[i].tChunks.Length - 1] >= 0 && longLegs.tentacles[i].grabChunk == null) || longLegs.tentacles[i].task == Main.TentacleTask_Prehensile))
						{
							sprites[i].alpha = Mathf.Min(sprites[i].alpha + 0.098f, 1f);
							// The colour blends white toward yellow by prehensilelerp, then toward
							// red by grablerp. For example, grablerp 0.5 with prehensilelerp 0
							// gives a colour halfway between white and red.
							sprites[i].color = Color.Lerp(Color.Lerp(Color.white, Color.yellow, prehensilelerp[i]), Color.red, grablerp[i]);
							if (longLegs.tentacles[i].grabChunk != null)
							{
								// A grabbing tip enlarges to 13. grablerp rises 0.1 per tick (full
								// in 10 ticks) and falls 0.025 per tick (40 ticks).
								sprites[i].scale = 13f;
								grablerp[i] = Mathf.Min(grablerp[i] + 0.1f, 1f);
							}
							else
							{
								sprites[i].scale = 7f;
								grablerp[i] = Mathf.Max(grablerp[i] - 0.025f, 0f);
							}
							// prehensilelerp is full after 16 ticks at 0.065. The else branch sets
							// scale back to 7, so the grab scale of 13 remains only while the task
							// is prehensile.
							if (longLegs.tentacles[i].task == Main.TentacleTask_Prehensile)
							{
								prehensilelerp[i] = Mathf.Min(prehensilelerp[i] + 0.065f, 1f);
							}
							else
							{
								sprites[i].scale = 7f;
								prehensilelerp[i] = Mathf.Max(prehensilelerp[i] - 0.025f, 0f);
							}
						}
						else
						{
							// Fades at 0.15 per tick. Reaching zero resets both blends, so a
							// tentacle that reappears starts white.
							sprites[i].alpha = Mathf.Max(sprites[i].alpha - 0.15f, 0f);
							if (sprites[i].alpha == 0f)
							{
								grablerp[i] = 0f;
								prehensilelerp[i] = 0f;
							}
						}
					}
                }
                else if (creature is StowawayBug lobster)
                {
					for (int i = 0; i < lobster.heads.Length; i++)
					{
						sprites[i].SetPosition(lobster.heads[i].Tip.pos - Main.game.cameras[0].pos);
						// Each head is paired with the grasp of the same index and is shown while
						// it is not fully retracted.
						if (lobster.Consious && lobster.room != null && lobster.heads[i].retractFac < 1f)
						{
							sprites[i].alpha = Mathf.Min(sprites[i].alpha + 0.125f, 1f);
							sprites[i].color = Color.Lerp(Color.white, Color.red, grablerp[i]);
							if (lobster.grasps[i] != null)
							{
								sprites[i].scale = 13f;
								grablerp[i] = Mathf.Min(grablerp[i] + 0.1f, 1f);
							}
							else
							{
								sprites[i].scale = 8f;
								grablerp[i] = Mathf.Max(grablerp[i] - 0.025f, 0f);
							}
						}
						else
						{
							sprites[i].alpha = Mathf.Max(sprites[i].alpha - 0.205f, 0f);
							if (sprites[i].alpha == 0f) grablerp[i] = 0f;
						}
					}
                }
                else if (creature is Centipede centipede)
                {
                    // These world positions are replaced by screen positions in DrawNew every
                    // frame.
                    sprites[0].SetPosition(centipede.bodyChunks[0].pos);
                    sprites[1].SetPosition(centipede.bodyChunks[centipede.bodyChunks.Length - 1].pos);
                    sprites[0].color = Color.yellow;
                    sprites[1].color = Color.yellow;
					// Grasps 0 and 1 drive the head and tail markers respectively. The scale of 13
					// set on a grab is not reduced in this branch.
					for (int i = 0; i < 2; i++)
					{
						if (centipede.Consious && centipede.room != null && centipede.grasps[i] != null)
						{
							sprites[i].alpha = Mathf.Min(sprites[i].alpha + 0.135f, 1f);
							sprites[i].scale = 13f;
						}
						else
						{
							sprites[i].alpha = Mathf.Max(sprites[i].alpha - 0.185f, 0f);
						}
					}
                }
                else if (creature is TentaclePlant plant)
                {
                    sprites[0].SetPosition(plant.mainBodyChunk.pos);
                    // The plant's marker is a fixed colour halfway between white and red.
                    sprites[0].color = Color.Lerp(Color.white, Color.red, 0.5f);
					if (plant.Consious && plant.room != null && plant.grasps[0] != null)
					{
						sprites[0].alpha = Mathf.Min(sprites[0].alpha + 0.1f, 1f);
						sprites[0].scale = 13f;
					}
					else
					{
						sprites[0].alpha = Mathf.Max(sprites[0].alpha - 0.085f, 0f);
					}
                }

                // Adds one marker per grasp held on the host. AlreadySensing stops a still-active
                // grasp from being added twice.
                if (creature.grabbedBy.Count != 0)
                {
                    foreach (Creature.Grasp grasp in creature.grabbedBy)
                    {
                        if (!AlreadySensing(grasp)) grabbedSensations.Add(new(grasp, hudstuff));
                    }
                }

                if (grabbedSensations.Count != 0)
                {
                    // Runs backwards so RemoveAt does not skip entries. Each finished marker's
                    // sprite is removed first.
                    for (int i = grabbedSensations.Count - 1; i >= 0; i--) 
                    {
                        if (grabbedSensations[i].Update())
                        {
                            grabbedSensations[i].ClearSprites();
                            grabbedSensations.RemoveAt(i);
                        }
                    }
                }
            }

            /// <summary>
            /// Removes every sprite this object and its grabbed markers own. The owner then drops
            /// the instance.
            /// </summary>
            public void RemoveSprites()
            {
                foreach (FSprite sprite in sprites) sprite.RemoveFromContainer();
                foreach (GrabbedSensation sensation in grabbedSensations) sensation.ClearSprites();
            }

            /// <summary>
            /// Compares grasps by reference. A discontinued grasp no longer counts as sensed.
            /// </summary>
            public bool AlreadySensing(Creature.Grasp grasp)
            {
                foreach (GrabbedSensation sensation in grabbedSensations)
                    if (sensation.grasp == grasp && !sensation.grasp.discontinued) return true;
                return false;
            }

            /// <summary>
            /// A red marker placed between a grasped chunk and the creature grasping it.
            /// </summary>
            public class GrabbedSensation
            {
                public GrabbedSensation(Creature.Grasp grasp, PlayerHudStuff hudstuff)
                {
                    this.grasp = grasp;
                    sprite = new("Futile_White");
                    sprite.scale = 13f;
                    sprite.shader = hudstuff.hud.rainWorld.Shaders["BlindSilhouette"];
                    sprite.color = Color.red;
                    sprite.alpha = 0f;
                    hudstuff.container.AddChild(sprite);
                    this.hudstuff = hudstuff;
                }

                public void Draw(float timeStacker) 
                {
                    sprite.SetPosition(Vector2.Lerp(lastPos, pos, timeStacker) - Main.game.cameras[0].pos);
                }

                /// <summary>
                /// Returns true to request removal when the grabbed object has no room, or once a
                /// discontinued grasp has faded out at 0.15 per tick (7 ticks from full). While the
                /// grasp holds, the marker sits 41.5% of the way from the grabbed chunk toward the
                /// grabber's averaged position and fades in at 0.1 per tick.
                /// </summary>
                public bool Update()
                {
                    if (grasp.grabbed.room == null) return true;
                    else if (grasp.discontinued)
                    {
                        sprite.alpha -= 0.15f;
                        if (sprite.alpha <= 0f) return true;
                        else return false;
                    }
                    else
                    {
                        lastPos = pos;
                        pos = Vector2.Lerp(grasp.grabbedChunk.pos, Main.AveragePos(grasp.grabber), 0.415f);
                        sprite.alpha = Mathf.Min(sprite.alpha + 0.1f, 1f);
                        return false;
                    }
                }

                public void ClearSprites()
                {
                    sprite.RemoveFromContainer();
                }

                private PlayerHudStuff hudstuff;
                private FSprite sprite;
                public Creature.Grasp grasp;
                public Vector2 pos;
                public Vector2 lastPos;
            }

            public Creature creature;
            public FSprite[] sprites;
            public float[] grablerp;
            public PlayerHudStuff hudstuff;
            public List<GrabbedSensation> grabbedSensations = new();
            public float[] prehensilelerp;
        }

        private FSprite arrow;
        private FSprite gradient;
        private FSprite hologram;
        private FSprite movementvisionbackground;
        private FContainer container;
        public AbstractCreature player;
        /// <summary>
        /// Active sound blips, added by HeardSound and pruned in Update.
        /// </summary>
        private List<VisualHeardSound> visualizeSounds = new();
        /// <summary>
        /// Null whenever the current host needs no touch markers.
        /// </summary>
        private BlindCreatureTouchSensation touchSensation;
        /// <summary>
        /// Static, so every VisualMovement shares this tint.
        /// </summary>
        public static Color movementclr = Custom.hexToColor("FF7063");
    }
}
