// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Player : Creature, IOwnAHUD
{
    public Player(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        // Two chunks, body (0, the main chunk) and hips (1), joined; sizes are placeholders.
        bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 9f, 0.35f), new BodyChunk(this, 1, default(Vector2), 8f, 0.35f) };
        bodyChunkConnections = new PhysicalObject.BodyChunkConnection[]
        {
            new PhysicalObject.BodyChunkConnection { chunk1 = bodyChunks[0], chunk2 = bodyChunks[1], distance = 17f, elasticity = 1f, type = PhysicalObject.BodyChunkConnection.Type.Normal },
        };
        slugcatStats = new SlugcatStats(playerState != null ? playerState.slugcatCharacter : null, false);
        if (isNPC)
        {
            if (abstractCreature.abstractAI == null) abstractCreature.abstractAI = new AbstractCreatureAI(world, abstractCreature);
            AI = new MoreSlugcats.SlugNPCAI(abstractCreature, world);
            setPupStatus(true);
        }
    }

    public override void Die() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { self.PlainDie(); }, this);
    public override void Destroy() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { self.PlainDestroy(); }, this);
    public virtual void PermaDie() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { self.PlainPermaDie(); }, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { self.PlainUpdate(eu); }, this, eu);
    public virtual void SlugcatGrab(PhysicalObject obj, int graspUsed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, PhysicalObject obj, int graspUsed) => { }, this, obj, graspUsed);
    public virtual bool AllowGrabbingBatflys() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => false, this);
    public override void Grabbed(Creature.Grasp grasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature.Grasp grasp) => { self.PlainGrabbed(grasp); }, this, grasp);
    public virtual Player.ObjectGrabability Grabability(PhysicalObject obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, PhysicalObject obj) => default(Player.ObjectGrabability), this, obj);
    public virtual void EatMeatUpdate(int graspIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, int graspIndex) => { }, this, graspIndex);
    public virtual void ObjectEaten(IPlayerEdible edible) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, IPlayerEdible edible) => { }, this, edible);
    public virtual float DeathByBiteMultiplier() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => 0f, this);
    public virtual int FoodInRoom(bool eatAndDestroy) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eatAndDestroy) => 0, this, eatAndDestroy);
    public virtual int FoodInRoom(Room checkRoom, bool eatAndDestroy) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Room checkRoom, bool eatAndDestroy) => 0, this, checkRoom, eatAndDestroy);
    public virtual void ThrowToGetFree(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { }, this, eu);
    public virtual bool IsCreatureLegalToHoldWithoutStun(Creature grabCheck) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature grabCheck) => false, this, grabCheck);
    public virtual bool IsCreatureImmuneToPlayerGrabStun(Creature grabCheck) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature grabCheck) => false, this, grabCheck);
    public virtual void GrabUpdate(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { self.PlainGrabUpdate(eu); }, this, eu);
    public virtual bool CanMaulCreature(Creature crit) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature crit) => false, this, crit);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, int st) => { self.PlainStun(st); }, this, st);

    // Plain bodies of the hooked overrides above: what the creature base does, plus the
    // player's own input reading and danger grasp bookkeeping.
    void PlainDie() => base.Die();
    void PlainDestroy() => base.Destroy();
    void PlainStun(int st) => base.Stun(st);
    /// <summary>A grasp by a creature other than a slugcat is the danger grasp, unless one is already held.</summary>
    void PlainGrabbed(Creature.Grasp grasp)
    {
        base.Grabbed(grasp);
        if (dangerGrasp == null && !(grasp.grabber is Player))
        {
            dangerGrasp = grasp;
            dangerGraspTime = 0;
        }
    }
    void PlainUpdate(bool eu)
    {
        base.Update(eu);
        if (AI != null && !dead) AI.Update();
        checkInput();
        GrabUpdate(eu);
        DangerGraspUpdate();
    }
    /// <summary>Counts the ticks spent in the danger grasp; a released one is dropped.</summary>
    void DangerGraspUpdate()
    {
        if (dangerGrasp == null) return;
        if (dangerGrasp.discontinued)
        {
            dangerGrasp = null;
            dangerGraspTime = 0;
        }
        else dangerGraspTime++;
    }
    /// <summary>Holding Pick up on a held dead creature with meat counts eatMeat up and eats from it; otherwise the count resets.</summary>
    void PlainGrabUpdate(bool eu)
    {
        for (int i = 0; input[0].pckp && i < grasps.Length; i++)
        {
            if (grasps[i] != null && grasps[i].grabbed is Creature c && c.dead && c.State != null && c.State.meatLeft > 0)
            {
                eatMeat++;
                EatMeatUpdate(i);
                return;
            }
        }
        eatMeat = 0;
    }
    /// <summary>Dies for good: the player state is marked permanently dead.</summary>
    void PlainPermaDie()
    {
        if (playerState != null) playerState.permaDead = true;
        Die();
    }

    /// <summary>Placed in a room, the player gets its graphics module (the drawing itself is not rebuilt).</summary>
    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        if (graphicsModule == null) graphicsModule = new PlayerGraphics(this);
    }

    // ---- Input ----
    /// <summary>Input history: index 0 is this tick's package, higher indices are older ticks.</summary>
    public Player.InputPackage[] input = new Player.InputPackage[10];
    public Player.InputPackage mapInput;
    public Player.InputPackage pointInput;
    public Player.PlayerController controller;
    public bool standStillOnMapButton;
    public bool jollyButtonDown;
    public int cameraSwitchDelay;
    public int touchedNoInputCounter;

    /// <summary>
    /// Shifts the input history one step and reads this tick's package: from the player's
    /// controller when it has one, else from the player's input device, else a pup's AI moves it; an empty package while
    /// stunned or dead.
    /// </summary>
    public virtual void checkInput()
    {
        for (int i = input.Length - 1; i > 0; i--) input[i] = input[i - 1];
        if (stun == 0 && !dead)
        {
            if (controller != null) input[0] = controller.GetInput();
            else if (AI == null) input[0] = RWInput.PlayerInput(playerState != null ? playerState.playerNumber : 0);
            else AI.Move();
        }
        else
        {
            input[0] = default(Player.InputPackage);
        }
    }

    // ---- Movement state ----
    public Player.AnimationIndex animation;
    public Player.BodyModeIndex bodyMode;
    public bool standing;
    public int superLaunchJump;
    public int slowMovementStun;
    public int wantToPickUp;
    public int wantToGrab;
    /// <summary>How hard the player wiggles to get free of a grasp.</summary>
    public float GraspWiggle { get; set; }
    /// <summary>The deer antlers the player rides in, or null.</summary>
    public Deer.PlayerInAntlers playerInAntlers;
    public bool allowOutOfBounds;
    public bool exhausted;
    public float aerobicLevel;
    public bool stillInStartShelter;
    public bool inVoidSea;
    public bool Sleeping { get; set; }
    public bool DreamState { get; set; }

    // ---- Identity ----
    public PlayerState playerState => State as PlayerState;
    public SlugcatStats slugcatStats;
    public MoreSlugcats.SlugNPCAI AI;
    /// <summary>Whether this player is a slugpup run by the game rather than by a person.</summary>
    public bool isNPC => abstractCreature != null && abstractCreature.creatureTemplate != null && abstractCreature.creatureTemplate.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC;
    public bool isSlugpup { get; set; }
    public PlayerSessionRecord SessionRecord;

    /// <summary>Sets whether this player is a pup.</summary>
    public virtual void setPupStatus(bool isPup)
    {
        isSlugpup = isPup;
    }

    // ---- Food ----
    public int eatMeat;
    public int FoodInStomach => playerState != null ? playerState.foodInStomach : 0;
    public int CurrentFood => FoodInStomach;
    public int MaxFoodInStomach => slugcatStats != null ? slugcatStats.maxFood : 0;
    public bool Malnourished => slugcatStats != null && slugcatStats.malnourished;

    /// <summary>Adds whole food points to the stomach, up to its maximum.</summary>
    public virtual void AddFood(int add)
    {
        if (playerState == null) return;
        playerState.foodInStomach = Math.Min(playerState.foodInStomach + add, MaxFoodInStomach);
    }

    /// <summary>Adds a quarter food point; four quarters make one food point.</summary>
    public virtual void AddQuarterFood()
    {
        if (playerState == null || FoodInStomach >= MaxFoodInStomach) return;
        playerState.quarterFoodPoints++;
        if (playerState.quarterFoodPoints >= 4)
        {
            playerState.quarterFoodPoints -= 4;
            AddFood(1);
        }
    }

    /// <summary>Removes whole food points from the stomach, down to zero.</summary>
    public virtual void SubtractFood(int sub)
    {
        if (playerState == null) return;
        playerState.foodInStomach = Math.Max(playerState.foodInStomach - sub, 0);
    }

    // ---- Karma (the story save's) and map (hooked getters: plain bodies return the stored value) ----
    bool revealMap;
    bool mapDiscoveryActive;
    /// <summary>The karma kept in the story session's save (0 outside a story session).</summary>
    public int Karma => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => self.StorySave != null ? self.StorySave.deathPersistentSaveData.karma : 0, this);
    /// <summary>The karma cap kept in the story session's save (0 outside a story session).</summary>
    public int KarmaCap => StorySave != null ? StorySave.deathPersistentSaveData.karmaCap : 0;
    SaveState StorySave => abstractCreature != null && abstractCreature.world != null && abstractCreature.world.game != null && abstractCreature.world.game.IsStorySession ? abstractCreature.world.game.GetStorySession.saveState : null;
    public bool RevealMap
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => self.revealMap, this);
        set => revealMap = value;
    }
    public bool MapDiscoveryActive
    {
        get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => self.mapDiscoveryActive, this);
        set => mapDiscoveryActive = value;
    }
    public bool PlaceKarmaFlower { get; set; }
    public WorldCoordinate? karmaFlowerGrowPos;
    public List<Vector2> exitsToBeDiscovered;

    // ---- Co-op and sleep ----
    public bool ReadyForWinJolly;
    public bool ReadyForStarveJolly;
    public int forceSleepCounter;

    // ---- Effects ----
    public int mushroomCounter;
    public float mushroomEffect;
    public float Adrenaline { get; set; }
    public AdrenalineEffect adrenalineEffect;

    // ---- Grasps and carrying ----
    public Creature.Grasp dangerGrasp;
    public int dangerGraspTime;
    public Player onBack;
    public Player.SlugOnBack slugOnBack;
    public Player.SpearOnBack spearOnBack;

    /// <summary>Lets go of the object in the given grasp.</summary>
    public virtual void TossObject(int grasp, bool eu)
    {
        ReleaseGrasp(grasp);
    }

    /// <summary>Makes the player's graphics blink for at least the given number of ticks.</summary>
    public virtual void Blink(int blink)
    {
        if (graphicsModule is PlayerGraphics pg && pg.blink < blink) pg.blink = blink;
    }

    /// <summary>Asks the game to move the camera to the next creature; the stand-in does nothing.</summary>
    public virtual void TriggerCameraSwitch() { }
}
