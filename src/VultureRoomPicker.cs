/*
 * Draws a per-player menu on the HUD for each player who is controlling another creature, and
 * reads that player's input to act on it. While the controlled creature sits in a den, the menu
 * offers leaving, eating a held creature, storing or retrieving den objects, and hibernating.
 * After the creature has taken flight, the menu picks a target room and queues a
 * TravellingCreature in Main.travellingCreatures. Each player's state lives in a DenVisualizer
 * keyed by player number. DisabledBehavior resets that state whenever the menu closes. Active
 * labels are then spread across the screen, and the queued travellers are advanced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Expedition;
using QuasaRen;
using Random = UnityEngine.Random;

public class VultureRoomPicker : HUD.HudPart
{
    /// <summary>
    /// Keyed by player number rather than list index. An entry is created the first time a realized
    /// player is seen and is not removed in this code.
    /// </summary>
    private Dictionary<int, DenVisualizer> visualizers = new Dictionary<int, DenVisualizer>();
    public VultureRoomPicker(HUD.HUD hud) : base(hud){ }

    /// <summary>
    /// Collects the players who are parasitizing, have a realized controlled creature, and whose
    /// controlled abstract creature is in a den. The null check on ctrledreal comes before InDen is
    /// read.
    /// </summary>
    public List<AbstractCreature> getPlayersInDens()
    {
        List<AbstractCreature> list = new List<AbstractCreature>();
        foreach (AbstractCreature player in Main.game.Players)
        {
            if (Main.isParasitizing(player) && player.vars().ctrledreal != null)
            {
                if (player.vars().controlling.InDen)
                {
                    list.Add(player);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Makes two passes over Main.game.Players each frame. The first drives each menu and counts
    /// the active ones. The second positions the labels of the active ones. Players without a
    /// realized creature are skipped in both passes.
    /// </summary>
    public override void Update()
    {
        // Counts the visualizers left active this frame. It is raised before the mode branches and
        // lowered again by any branch that closes the menu, so the layout pass sees the final
        // count.
        int numactive = 0;
        if (Main.game.Players.Count > 0)
        {
            for (int i = 0; i < Main.game.Players.Count; i++)
            {
                AbstractCreature abstractone = Main.game.Players[i];
                if(abstractone.realizedCreature == null)
                {
                    continue;
                }
                Player realizedone = abstractone.realizedCreature as Player;
                int playerNumber = abstractone.plyState().playerNumber;
                if(!visualizers.ContainsKey(playerNumber))
                {
                    visualizers[playerNumber] = new DenVisualizer(abstractone);
                }
                DenVisualizer visualizer = visualizers[playerNumber];
                // The three labels are created and added to the first HUD container once per
                // visualizer. DisabledBehavior only hides them, so the same labels are reused each
                // time the menu reopens.
                if (!visualizer.initiated)
                {
                    visualizer.labels[0] = new FLabel(RWCustom.Custom.GetFont(), "DenText");
                    visualizer.labels[1] = new FLabel(RWCustom.Custom.GetFont(), "DenText");
                    visualizer.labels[2] = new FLabel(RWCustom.Custom.GetFont(), "DenText");
                    visualizer.labels[0].isVisible = false;
                    visualizer.labels[1].isVisible = false;
                    visualizer.labels[2].isVisible = false;
                    // With co-op available, the labels take the player's shortcut colour;
                    // otherwise they use a pale yellow of (1, 1, 0.5). The colour is fixed when
                    // the labels are first created.
                    visualizer.labels[0].color = ModManager.CoopAvailable ? realizedone.ShortCutColor() : new Color(1f, 1f, 0.5f);
                    visualizer.labels[1].color = visualizer.labels[0].color;
                    visualizer.labels[2].color = visualizer.labels[0].color;
                    hud.fContainers[0].AddChild(visualizer.labels[0]);
                    hud.fContainers[0].AddChild(visualizer.labels[1]);
                    hud.fContainers[0].AddChild(visualizer.labels[2]);
                    visualizer.initiated = true;
                }
                // The menu kind is derived again every frame. Because the flight check runs after
                // the den check, a creature that took flight shows the room menu even while it is
                // in a den.
                visualizer.visualizerMode = DenVisualizer.VisualizerMode.Idle;
                if (Main.isParasitizing(abstractone) && abstractone.vars().ctrledreal != null)
                {
                    // The den menu opens only for a border den, or for any den when the
                    // UICreatureDens option is on.
                    if (abstractone.vars().controlling.InDen && (abstractone.vars().ctrledvars.inborderden || Main.config.UICreatureDens.Value))
                    {
                        visualizer.visualizerMode = DenVisualizer.VisualizerMode.InDen;
                    }
                    if(abstractone.vars().ctrledvars.creatureTookFlight)
                    {
                        visualizer.visualizerMode = DenVisualizer.VisualizerMode.RoomTeleport;
                    }
                }
                // A cycle that is ending closes every player's menu, whatever state it was in.
                if (Main.cycleEnding || visualizer.visualizerMode == DenVisualizer.VisualizerMode.Idle)
                {
                    visualizer.DisabledBehavior();
                    continue;
                }
                numactive++;
                visualizer.active = true;
                if(visualizer.visualizerMode == DenVisualizer.VisualizerMode.InDen)
                {
                    // Update input
                    DenData denData = visualizer.owner.vars().ctrledvars.accessOffscreenDen ? Main.GetOffScreenDenData() : Main.GetDenDataWithPos(realizedone.vars().ctrledvars.denpos);
                    // If input can't be read for the controlled creature, or no den data exists,
                    // the creature is moved out of the den and the menu closes. In that case the
                    // active count is taken back.
                    if (!realizedone.updateInput(visualizer.owner.vars().ctrledreal) || denData == null)
                    {
                        realizedone.vars().controlling.Room.MoveEntityOutOfDen(realizedone.vars().controlling);
                        numactive--;
                        visualizer.DisabledBehavior();
                        continue;
                    }

                    visualizer.labels[0].isVisible = true;
                    // Left and right move between modes 0 to 3, clamped at both ends. input[0] is
                    // the current frame and input[1] the previous one, so holding a direction
                    // steps only once. Mode 4 ignores these presses.
                    if (visualizer.mode != 4)
                    {
                        if (realizedone.input[0].x == 1 && realizedone.input[1].x == 0)
                        {
                            visualizer.mode = Mathf.Clamp(visualizer.mode + 1, 0, 3);
                        }
                        else if (realizedone.input[0].x == -1 && realizedone.input[1].x == 0)
                        {
                            visualizer.mode = Mathf.Clamp(visualizer.mode - 1, 0, 3);
                        }
                    }

                    // While the player is marked ready to win, the menu is forced into the waiting
                    // mode on every frame.
                    if (realizedone.ReadyForWinJolly)
                    {
                        visualizer.mode = 4;
                    }
                    // An off-screen den's data is re-pointed at the controlled creature's current
                    // room each frame, so a retrieved object is grabbed in that room.
                    if (denData.offscreenDen)
                        denData.Room = visualizer.owner.vars().controlling.Room;
                    List<AbstractPhysicalObject> storedObjects = denData.storedObjects;
                    // The capacity line on labels[2] is shown only in storage mode.
                    visualizer.labels[2].isVisible = visualizer.mode == 2;
                    PhysicalObject physicalObject = null;
                    int graspNum = -1;
                    // Only creatures with at least one grasp slot can hold anything. When one is
                    // held, physicalObject and graspNum describe it for the storage and Holding
                    // text below.
                    bool canpickup = realizedone.vars().controlling.creatureTemplate.grasps > 0 && realizedone.vars().ctrledreal.AnyGrasp(out physicalObject, out graspNum);
                    switch (visualizer.mode)
                    {
                        case 0: // Leave
                            visualizer.labels[0].text = "Mode: Leave";
                            // The action fires only on the first frame the mp input is pressed, by
                            // the same current-versus-previous check used for directions.
                            if (realizedone.input[0].mp && !realizedone.input[1].mp)
                            {
                                realizedone.vars().controlling.Room.MoveEntityOutOfDen(realizedone.vars().controlling);
                            }
                            break;
                        case 1: // Consume
                            visualizer.labels[0].text = "Mode: Consume";
                            if (realizedone.input[0].mp
                                && !realizedone.input[1].mp
                                && realizedone.vars().controlling.creatureTemplate.grasps > 0
                                && realizedone.vars().ctrledreal.AnyCritGrasp(out Creature creaturetograsp, out int graspnum))
                            {
                                // A victim controlled by another player breaks that link on both
                                // sides. That player is then killed with this player as the kill
                                // tag and made permanently dead.
                                if (Main.isParasiteControlled(creaturetograsp))
                                {
                                    Player player = creaturetograsp.vars().controller;
                                    creaturetograsp.vars().clearController();
                                    player.vars().clearControlled();
                                    player.SetKillTag(abstractone);
                                    player.PermaDie();
                                }
                                // The victim's room is pointed at the realized den room, if there
                                // is one, only while it dies. It is cleared again before the
                                // consume callback and destruction run.
                                if (abstractone.vars().controlling.Room.realizedRoom != null)
                                    creaturetograsp.room = abstractone.vars().controlling.Room.realizedRoom;
                                creaturetograsp.SetKillTag(realizedone.vars().controlling);
                                creaturetograsp.Die();
                                creaturetograsp.room = null;
                                Main.CreatureConsumed(realizedone.vars().ctrledreal, creaturetograsp, realizedone);
                                creaturetograsp.Destroy();
                                creaturetograsp.abstractCreature.Destroy();
                                // graspnum comes from AnyCritGrasp, so the hold on the destroyed
                                // creature is the one released.
                                realizedone.vars().ctrledreal.grasps[graspnum].Release();
                            }
                            break;
                        case 2: // Store something
                            // Shows stored items against capacity, for example "Capacity: 2/5".
                            visualizer.labels[2].text = $"Capacity: {storedObjects.Count}/{denData.storageCapacity}";
                            if (canpickup)
                            {
                                // Full storage is checked first. After that, a held non-NPC Player
                                // or any parasite-controlled creature is refused.
                                if (!(storedObjects.Count < denData.storageCapacity))
                                {
                                    visualizer.labels[1].text = "Max Storage Reached";
                                } else if ((physicalObject is Player player && !player.isNPC) || (physicalObject is Creature creature && Main.isParasiteControlled(creature)))
                                {
                                    visualizer.labels[1].text = "Cannot store players";
                                    
                                } else
                                {
                                    visualizer.labels[1].text = $"Store Held Object?";
                                    if (realizedone.input[0].mp && !realizedone.input[1].mp)
                                    {
                                        // A stored creature first gets this player as its kill
                                        // tag; other objects go through storeObject. The grasp is
                                        // released in both cases.
                                        if(physicalObject is Creature)
                                        {
                                            (physicalObject as Creature).killTag = abstractone;
                                            denData.storeCreature(physicalObject.abstractPhysicalObject as AbstractCreature);
                                        } else
                                        {
                                            denData.storeObject(physicalObject.abstractPhysicalObject);
                                        }
                                        realizedone.vars().ctrledreal.grasps[graspNum].Release();
                                    }
                                }
                            } else
                            {
                                // With nothing held, up and down browse the stored items. The
                                // index is clamped to 0 through Count-1, so with 3 items, pressing
                                // up at index 2 leaves it at 2.
                                if (storedObjects.Count > 0)
                                {
                                    if (realizedone.input[0].y == 1 && realizedone.input[1].y == 0)
                                    {
                                        visualizer.storageindex++;
                                    } else if (realizedone.input[0].y == -1 && realizedone.input[1].y == 0) {
                                        visualizer.storageindex--;
                                    }
                                    visualizer.storageindex = Mathf.Clamp(visualizer.storageindex, 0, storedObjects.Count - 1);
                                    visualizer.labels[1].isVisible = true;
                                    // A realized creature shows its template name, any other
                                    // realized object shows its own ToString, and an unrealized
                                    // entry shows the abstract object's ToString.
                                    visualizer.labels[1].text = $"Item {visualizer.storageindex}: {(storedObjects[visualizer.storageindex].realizedObject != null ? (storedObjects[visualizer.storageindex] is AbstractCreature ? (storedObjects[visualizer.storageindex] as AbstractCreature).creatureTemplate.name : storedObjects[visualizer.storageindex].realizedObject.ToString()) : storedObjects[visualizer.storageindex].ToString())}";
                                    // Finds the first grasp slot that is empty or discontinued. It
                                    // stays -1 when every slot is busy, which blocks retrieval.
                                    int freegraspindex = -1;
                                    for (int j = 0; j < realizedone.vars().ctrledreal.grasps.Length; j++)
                                    {
                                        if(realizedone.vars().ctrledreal.grasps[j] == null || realizedone.vars().ctrledreal.grasps[j].discontinued)
                                        {
                                            freegraspindex = j;
                                            break;
                                        }
                                    }
                                    // Retrieval needs a fresh press, a free slot, and a realized
                                    // den room to realize the object in.
                                    if(realizedone.input[0].mp && !realizedone.input[1].mp && freegraspindex != -1 && denData.Room.realizedRoom != null)
                                    {
                                        AbstractPhysicalObject retrieve = denData.obtainObj(storedObjects[visualizer.storageindex]);
                                        if(retrieve != null && retrieve.realizedObject != null)
                                        {
                                            // The controlled creature's room is swapped to the den
                                            // room only for the Grab call, then restored. A
                                            // successful retrieval resets the menu to Leave at
                                            // item 0.
                                            Room saveroom = realizedone.vars().ctrledreal.room;
                                            realizedone.vars().ctrledreal.room = denData.Room.realizedRoom;
                                            realizedone.vars().ctrledreal.Grab(retrieve.realizedObject, freegraspindex, 0, Creature.Grasp.Shareability.NonExclusive, 1f, true, false);
                                            realizedone.vars().ctrledreal.room = saveroom;
                                            visualizer.storageindex = 0;
                                            visualizer.mode = 0;
                                        }
                                    }
                                } else
                                {
                                    visualizer.labels[1].isVisible = false;
                                    visualizer.storageindex = 0;
                                }
                            }
                            visualizer.labels[0].text = "Mode: Storage";
                            break;
                        // Mode 5 shares the Hibernate code and acts as a confirmation step. Its
                        // second label warns about missing food or asks "Are you sure?".
                        case 3: // Hibernate
                        case 5:
                            visualizer.labels[0].text = "Mode: Hibernate";
                            if (visualizer.mode == 5)
                            {
                                visualizer.labels[1].isVisible = true;
                                if (realizedone.Malnourished || realizedone.vars().ctrledvars.Malnourished)
                                {
                                    visualizer.labels[1].text = "Not enough food!";
                                }
                                else
                                {
                                    visualizer.labels[1].text = "Are you sure?";
                                }
                            }
                            if (realizedone.input[0].mp && !realizedone.input[1].mp)
                            {
                                // When neither the player nor the controlled creature is
                                // malnourished, hibernation needs both player 0's stomach to reach
                                // the story's foodToHibernate and the creature's food to reach its
                                // own threshold. Being in mode 5 bypasses that check. Otherwise
                                // the first press moves to mode 5, and the next press confirms.
                                if (!realizedone.Malnourished && !realizedone.vars().ctrledvars.Malnourished)
                                {
                                    if (((Main.game.Players[0].state as PlayerState).foodInStomach >= Main.game.GetStorySession.characterStats.foodToHibernate && realizedone.vars().ctrledvars.food >= realizedone.vars().ctrledvars.foodToHibernate) || visualizer.mode == 5)
                                    {
                                        // Both ready flags are set, but the game is won only once
                                        // every player creature is in a den and, with co-op
                                        // available, the co-op game-over check is false. The win
                                        // counts as starving when player 0's food is below
                                        // foodToHibernate.
                                        realizedone.ReadyForWinJolly = true;
                                        realizedone.ReadyForStarveJolly = true;
                                        if (Main.AllPlyCreaturesInDen())
                                        {
                                            if (!ModManager.CoopAvailable || !Main.game.JollyGameOverEvaluator(null))
                                            {
                                                Main.game.Win((Main.game.Players[0].state as PlayerState).foodInStomach < Main.game.GetStorySession.characterStats.foodToHibernate, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        visualizer.mode = 5;
                                    }
                                }
                                else
                                {

                                    // When either is malnourished, player 0 must be at maxFood and
                                    // the creature at its own hibernate threshold. Mode 5 gives no
                                    // bypass here, so a press in mode 5 only keeps the warning up.
                                    if ((Main.game.Players[0].state as PlayerState).foodInStomach >= Main.game.GetStorySession.characterStats.maxFood && !(realizedone.vars().ctrledvars.food < realizedone.vars().ctrledvars.foodToHibernate))
                                    {
                                        realizedone.ReadyForWinJolly = true;
                                        realizedone.ReadyForStarveJolly = true;
                                        if (Main.AllPlyCreaturesInDen())
                                        {
                                            if (!ModManager.CoopAvailable || !Main.game.JollyGameOverEvaluator(null))
                                            {
                                                Main.game.Win((Main.game.Players[0].state as PlayerState).foodInStomach < Main.game.GetStorySession.characterStats.foodToHibernate, false);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        visualizer.mode = 5;
                                    }
                                }
                            }
                            break;
                        // A fresh press while the cycle isn't ending clears both ready flags and
                        // returns to Hibernate. Since ReadyForWinJolly is now false, the menu is
                        // no longer forced back to mode 4.
                        case 4:
                            visualizer.labels[0].text = "Waiting for others...";
                            visualizer.labels[1].isVisible = false;
                            if (realizedone.input[0].mp && !realizedone.input[1].mp && !Main.cycleEnding)
                            {
                                realizedone.ReadyForWinJolly = false;
                                realizedone.ReadyForStarveJolly = false;
                                visualizer.mode = 3;
                            }
                            break;
                    }
                    // Outside storage and confirmation, the second label lists every held object
                    // whenever something is held, for example "Holding: A, B". Creatures are
                    // listed by template name and other objects by ToString.
                    if (visualizer.mode != 2 && visualizer.mode != 5)
                    {
                        visualizer.labels[1].isVisible = canpickup;
                        if (visualizer.labels[1].isVisible)
                        {
                            string grabstring = "";
                            foreach (Creature.Grasp grasp in realizedone.vars().ctrledreal.grasps)
                            {
                                if(grasp == null)
                                {
                                    continue;
                                }
                                grabstring += (grabstring != "" ? ", " : "")+(grasp.grabbed is Creature ? (grasp.grabbed as Creature).Template.name : grasp.grabbed.ToString());
                            }
                            visualizer.labels[1].text = $"Holding: {grabstring}";
                        }
                    }
                } else if(visualizer.visualizerMode == DenVisualizer.VisualizerMode.RoomTeleport)
                {
                    // While the flight is under way, only the "Travelling..." label is shown, and
                    // input is not read.
                    if (realizedone.vars().ctrledvars.creatureFlyingToRoom)
                    {
                        visualizer.labels[0].text = "Travelling...";
                        visualizer.labels[0].isVisible = true;
                        visualizer.labels[1].isVisible = false;
                        visualizer.labels[2].isVisible = false;
                    } else
                    {
                        // Flyable rooms are gathered once per flight and kept until
                        // DisabledBehavior clears them. The index starts at the current room, or
                        // at the first room if that room isn't in the list.
                        if (visualizer.currentRooms.Count == 0)
                        {
                            visualizer.currentRooms = visualizer.getFlyableRooms(realizedone.vars().controlling.Room, realizedone.vars().ctrledvars.creatureFlightType, realizedone.vars().controlling);
                            visualizer.storageindex = Mathf.Max(visualizer.currentRooms.IndexOf(realizedone.vars().controlling.Room), 0);
                        }
                        // Unlike the den branch, a false result from updateInput does not close
                        // the menu here.
                        realizedone.updateInput(visualizer.owner.vars().ctrledreal);
                        visualizer.labels[0].isVisible = true;
                        visualizer.labels[2].isVisible = false;
                        // In flight, up and down choose among modes 0 to 3, clamped. Left and
                        // right are used only to choose the room in mode 0.
                        if (realizedone.input[0].y == 1 && realizedone.input[1].y == 0)
                        {
                            visualizer.mode = Mathf.Clamp(visualizer.mode + 1, 0, 3);
                        }
                        else if (realizedone.input[0].y == -1 && realizedone.input[1].y == 0)
                        {
                            visualizer.mode = Mathf.Clamp(visualizer.mode - 1, 0, 3);
                        }
                        switch (visualizer.mode)
                        {
                            case 0:
                                visualizer.labels[0].text = "Mode: Goto Chosen Room";
                                if (realizedone.input[0].x == 1 && realizedone.input[1].x == 0)
                                {
                                    // Clamped to the list's ends, so with 4 rooms, pressing right
                                    // at index 3 stays at 3.
                                    visualizer.storageindex = Mathf.Min(visualizer.storageindex + 1, visualizer.currentRooms.Count - 1);
                                } else if (realizedone.input[0].x == -1 && realizedone.input[1].x == 0)
                                {
                                    visualizer.storageindex = Mathf.Max(visualizer.storageindex - 1, 0);
                                }
                                visualizer.labels[1].text = $"Room: {visualizer.currentRooms[visualizer.storageindex].name}";
                                break;
                            case 1:
                                visualizer.labels[0].text = "Mode: Goto Room with Slugcats";
                                break;
                            case 2:
                                visualizer.labels[0].text = "Mode: Goto Random Room";
                                break;
                            case 3:
                                visualizer.labels[0].text = "Mode: Enter Den";
                                break;
                        }
                        // The room name on the second label is shown only in mode 0.
                        visualizer.labels[1].isVisible = visualizer.mode <= 0;
                        if(realizedone.input[0].mp && !realizedone.input[1].mp)
                        {
                            if(visualizer.mode == 0)
                            {
                                // The travel countdown is half the sky-highway distance from the
                                // controlled creature's position to a random matching exit of the
                                // chosen room. Setting creatureFlyingToRoom switches this menu to
                                // "Travelling..." from the next frame on.
                                WorldCoordinate worldCoordinate = visualizer.getRandomBorderExitOfType(visualizer.currentRooms[visualizer.storageindex], realizedone.vars().ctrledvars.creatureFlightType);
                                Main.travellingCreatures.Add(new TravellingCreature(abstractone.vars().controlling, Main.game.world.SkyHighwayDistanceBetweenNodes(abstractone.vars().controlling.pos, worldCoordinate)/2, worldCoordinate));
                                abstractone.vars().ctrledvars.creatureFlyingToRoom = true;
                            } else if (visualizer.mode == 1)
                            {
                                // The first room with a slugcat or slug NPC gets the one travel
                                // entry for the creature.
                                foreach (AbstractRoom room in visualizer.currentRooms)
                                {
                                    // If no listed room has a slugcat or slug NPC, nothing is
                                    // queued and the flight flag stays false.
                                    if (!Extensions.HasCreatureTemplate(room, CreatureTemplate.Type.Slugcat) && !Extensions.HasCreatureTemplate(room, MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC))
                                    {
                                        continue;
                                    } else
                                    {
                                        WorldCoordinate worldCoordinate = visualizer.getRandomBorderExitOfType(room, realizedone.vars().ctrledvars.creatureFlightType);
                                        Main.travellingCreatures.Add(new TravellingCreature(abstractone.vars().controlling, Main.game.world.SkyHighwayDistanceBetweenNodes(abstractone.vars().controlling.pos, worldCoordinate)/2, worldCoordinate));
                                        abstractone.vars().ctrledvars.creatureFlyingToRoom = true;
                                        break;
                                    }
                                }
                            } else if(visualizer.mode == 2)
                            {
                                // Range with int bounds excludes the maximum, so passing the count
                                // lets any room in the list be picked at random.
                                WorldCoordinate worldCoordinate = visualizer.getRandomBorderExitOfType(visualizer.currentRooms[UnityEngine.Random.Range(0, visualizer.currentRooms.Count)], realizedone.vars().ctrledvars.creatureFlightType);
                                Main.travellingCreatures.Add(new TravellingCreature(abstractone.vars().controlling, Main.game.world.SkyHighwayDistanceBetweenNodes(abstractone.vars().controlling.pos, worldCoordinate)/2, worldCoordinate));
                                abstractone.vars().ctrledvars.creatureFlyingToRoom = true;
                            } else if(visualizer.mode == 3)
                            {
                                // Puts the controlled creature into its current abstract room and
                                // moves it into a den. It then clears the flight state and sets
                                // accessOffscreenDen, so the den menu takes over next frame using
                                // off-screen den data.
                                realizedone.vars().controlling.Room.AddEntity(realizedone.vars().controlling);
                                realizedone.vars().ctrledvars.inborderden = true;
                                realizedone.vars().controlling.Room.MoveEntityToDen(realizedone.vars().controlling);
                                // Off-screen den data is created at most once, and only when the
                                // world has an off-screen den. Its coordinate uses the den room's
                                // index with x and y of -1 and node 0.
                                if(Main.GetOffScreenDenData() == null && Main.game.world.offScreenDen != null)
                                {
                                    WorldCoordinate worldCoordinate = new WorldCoordinate(Main.game.world.offScreenDen.index, -1,-1, 0);
                                    Main.activeDens.Add(new DenData(worldCoordinate, worldCoordinate.ResolveRoomName(), Main.game.world.region.name));
                                }
                                realizedone.vars().ctrledvars.creatureTookFlight = false;
                                realizedone.vars().ctrledvars.creatureFlightType = null;
                                realizedone.vars().ctrledvars.accessOffscreenDen = true;
                                visualizer.mode = 0;
                                visualizer.storageindex = 0;
                            }
                        }
                    }
                } else
                {
                    // Any other mode closes the menu and takes back the active count.
                    numactive--;
                    visualizer.DisabledBehavior();
                    continue;
                }
            }

            // Active labels are spread evenly from the screen centre minus sep to the centre plus
            // sep. With 3 active, sep is 150 and adjust takes 0, 0.5 and 1, so the offsets are
            // -150, 0 and +150. A single active label has sep 0 and sits at the centre.
            float sep = 75f * (numactive-1);
            int artificialindex = 0;
            for (int i = 0; i < Main.game.Players.Count; i++)
            {
                AbstractCreature abstractone = Main.game.Players[i];
                // Players without a realized creature were skipped above, so they may have no
                // visualizer and are not counted in numactive.
                if(abstractone.realizedCreature == null)
                {
                    continue;
                }
                int playerNumber = abstractone.plyState().playerNumber;
                // Every realized player got a visualizer in the first pass, so this lookup finds
                // an entry.
                DenVisualizer visualizer = visualizers[playerNumber];
                if(!visualizer.active)
                {
                    continue;
                }
                // artificialindex counts only active visualizers, so inactive players leave no
                // gaps in the spacing.
                float adjust = numactive == 1 ? 0 : ((float)artificialindex / (float)((numactive-1) > 0 ? (numactive - 1) : 1));
                visualizer.labels[0].x = hud.rainWorld.options.ScreenSize.x / 2f + 0.01f + (-sep + sep * 2f * adjust);
                visualizer.labels[0].y = 25.01f;
                visualizer.labels[1].x = visualizer.labels[0].x;
                // The three labels stack upward in 30-unit steps, at 25.01, 55.01 and 85.01.
                visualizer.labels[1].y = visualizer.labels[0].y + 30f;
                visualizer.labels[2].x = visualizer.labels[1].x;
                visualizer.labels[2].y = visualizer.labels[1].y + 30f;
                artificialindex++;
            }
        }
        if (Main.travellingCreatures.Count != 0)
        {
            // Iterates backwards so RemoveAt doesn't shift entries that are still to be visited.
            // An entry is removed on the poll where its creature was placed. This runs even when
            // there are no players.
            for (int i = Main.travellingCreatures.Count - 1; i >= 0; i--)
            {
                if (Main.travellingCreatures[i].Update())
                {
                    Main.travellingCreatures.RemoveAt(i);
                    continue;
                }
            }
        }    
    }

    /// <summary>
    /// Holds one player's menu state between frames. The meaning of mode depends on visualizerMode.
    /// In a den, modes 0 to 5 are Leave, Consume, Storage, Hibernate, waiting and confirmation. In
    /// flight, modes 0 to 3 are chosen room, room with slugcats, random room and enter den.
    /// storageindex serves as the item index in storage and as the room index in flight.
    /// </summary>
    public class DenVisualizer
    {
        public AbstractCreature owner;
        public FLabel[] labels = new FLabel[3];
        public bool active = false;
        public bool initiated = false;
        public int mode;
        public int storageindex = 0;
        public string error = "";
        public int errortime;
        public List<AbstractRoom> currentRooms = new List<AbstractRoom>();
        public VisualizerMode visualizerMode = VisualizerMode.Idle;
        /// <summary>
        /// An ExtEnum whose three values are registered when the class is initialized. They are
        /// compared by reference in Update.
        /// </summary>
        public class VisualizerMode : ExtEnum<VisualizerMode>
        {
            public VisualizerMode(string value, bool register = false) : base(value, register) { }
            public static readonly VisualizerMode RoomTeleport = new VisualizerMode("RoomTeleport", true);
            public static readonly VisualizerMode InDen = new VisualizerMode("InDen", true);
            public static readonly VisualizerMode Idle = new VisualizerMode("Idle", true);
        }
        public DenVisualizer(AbstractCreature owner)
        {
            this.owner = owner;
            mode = 0;
        }

        /// <summary>
        /// Keeps a world room only if it is connected to the start room, is not the off-screen den,
        /// is not isolated, and has a ghost effect no higher than 0.195. For Miros birds, the room
        /// must also appear in one of the allowed-room lists. The room must then have a node of the
        /// given type with an entrance wider than 4. A null type accepts any room with at least one
        /// node.
        /// </summary>
        public List<AbstractRoom> getFlyableRooms(AbstractRoom startroom, AbstractRoomNode.Type nodetype, AbstractCreature creature)
        {
            List<AbstractRoom> list = new List<AbstractRoom>();
            List<AbstractRoom> allConnectedRooms = startroom.AllConnectedRooms();
            foreach (AbstractRoom abstractRoom in Main.game.world.abstractRooms)
            {
                if (abstractRoom.offScreenDen || abstractRoom.RoomIsNotConnectedToAnyRooms() || !allConnectedRooms.Contains(abstractRoom) || abstractRoom.GhostAffected() > 0.195f || (creature.abstractAI is MirosBirdAbstractAI && !(creature.abstractAI as MirosBirdAbstractAI).GetDehardcodedRooms().Contains(abstractRoom.name) && !MirosBirdAbstractAI.UGLYHARDCODEDALLOWEDROOMS.Contains(abstractRoom.name)))
                {
                    continue;
                }
                for (int j = 0; j < abstractRoom.nodes.Length; j++)
                {
                    if (nodetype == null || (abstractRoom.nodes[j].type == nodetype && abstractRoom.nodes[j].entranceWidth > 4))
                    {
                        list.Add(abstractRoom);
                        break;
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Starts from the sky access nodes and switches to side or sea nodes for those exit types.
        /// It keeps the nodes in the given room, shuffles them, and returns the first. If the room
        /// has no such node, list[0] throws an ArgumentOutOfRangeException.
        /// </summary>
        public WorldCoordinate getRandomBorderExitOfType(AbstractRoom room, AbstractRoomNode.Type nodetype)
        {
            List<WorldCoordinate> list = new List<WorldCoordinate>();
            WorldCoordinate[] array = room.world.skyAccessNodes;
            if (nodetype == AbstractRoomNode.Type.SideExit)
                array = room.world.sideAccessNodes;
            if (nodetype == AbstractRoomNode.Type.SeaExit)
                array = room.world.seaAccessNodes;
            foreach (WorldCoordinate worldCoordinate in array)
            {
                if (worldCoordinate.room != room.index)
                {
                    continue;
                }
                list.Add(worldCoordinate);
            }
            RXRandom.Shuffle(list);
            return list[0];
        }

        /// <summary>
        /// Resets the menu to mode 0 at item 0, marks it inactive, and hides its labels. Labels not
        /// yet created are skipped.
        /// </summary>
        public void DisabledBehavior()
        {
            active = false;
            mode = 0;
            storageindex = 0;
            errortime = 0;
            // Clearing the room list makes the next flight gather flyable rooms again and restart
            // the index from the current room.
            if (currentRooms.Count != 0)
                currentRooms.Clear();
            foreach (FLabel label in labels)
            {
                if(label == null)
                {
                    continue;
                }
                label.isVisible = false;
            }
        }
    }
}
