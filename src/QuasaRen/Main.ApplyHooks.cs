/*
 * Installs the mod's game patches, and `hooksApplied` makes every call after the first return at
 * once. Most patches are MonoMod HookGen `On` hooks. Each one wraps a game method with a handler
 * that receives the original as an `orig` delegate, and the handler decides whether and how to
 * call it. Fourteen property getters are then detoured by hand through `setupHook`, and the
 * resulting `Hook` objects are kept in `modHooks`. Last, IL hooks rewrite several method bodies
 * inside a try block that logs `SystemException` failures instead of letting them escape.
 */
using BepInEx;
using System.Security.Permissions;
using System;
using UnityEngine;
using MonoMod.RuntimeDetour;
using System.Reflection;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using System.Reflection.Emit;
using Mono.Cecil;
using RWCustom;
using SlugBase.DataTypes;
using MoreSlugcats;
using Expedition;
using System.Security;
using System.Runtime.CompilerServices;

#pragma warning disable CS0618 // Type or member is obsolete





namespace QuasaRen
{
    public partial class Main : BaseUnityPlugin
    {
        /// <summary>
        /// Each `+=` on an `On` event applies its detour as soon as that line runs, and it stays in
        /// place until a matching `-=`. A game method is therefore patched from the moment its line
        /// here executes, in the order written.
        /// </summary>
        public static void ApplyHooks()
        {
            //setting up first hooks
            if (hooksApplied) return;
            // The flag is set before any registration. If a later line throws, the flag stays
            // true, so the next call returns without retrying anything. Without the guard, a
            // second call would subscribe every handler again and each patched method would pass
            // through it twice.
            hooksApplied = true;

            /////////////////CreaturesStuffHooks/////////////////////
            On.RainWorldGame.GameOver += CreatureStuff.Game_Over;
            // A `ctor` hook runs when the game constructs a `RainWorldGame`. The handler gets
            // `orig` and the new instance, and the constructor body only runs when the handler
            // calls `orig`.
            On.RainWorldGame.ctor += GeneralStuff.RainworldGameCtor;
            // `GameUpdate` is named without a class, so it is a member of `Main`. The same holds
            // for `Player_ReviveCorpse`, `GameWin`, `CreatureToStringInDenPos` and the getter
            // `PlayersToProgressOrWinOverride`.
            On.RainWorldGame.Update += GameUpdate;
            // `Die`, `Destroy` and `PermaDie` are three separate game methods, each wrapped by its
            // own handler. A change to how player removal is treated may have to touch all three.
            On.Player.Die += CreatureStuff.Player_Die;
            On.Player.Destroy += CreatureStuff.PlyDestroy;
            On.Player.PermaDie += CreatureStuff.Player_PermaDie;
            On.Player.Update += CreatureStuff.Player_Update;
            On.Player.SlugcatGrab += CreatureStuff.SlugcatGrab;
            On.Player.AllowGrabbingBatflys += CreatureStuff.Player_AllowGrabbingBatflys;
            On.Player.Grabbed += CreatureStuff.Player_Grabbed;
            On.Player.Grabability += CreatureStuff.PlayerGrabability;
            // `EatMeatUpdate` is handled by `Player_ReviveCorpse` from `Main`, not by a
            // `CreatureStuff` method like the neighbouring `Player` hooks.
            On.Player.EatMeatUpdate += Player_ReviveCorpse;
            On.Player.ObjectEaten += CreatureStuff.PlayerObjectEaten;
            On.Player.DeathByBiteMultiplier += CreatureStuff.DeathByBiteMultiplierOverride;
            // HookGen tells overloads apart by appending parameter types. `FoodInRoom_bool` takes
            // a `bool`, while `FoodInRoom_Room_bool` on the next line takes a `Room` and a `bool`.
            // Hooking only one would leave calls through the other overload unpatched.
            On.Player.FoodInRoom_bool += GeneralStuff.FoodInRoom_bool;
            On.Player.FoodInRoom_Room_bool += GeneralStuff.FoodInRoom_Room_bool;
            On.Player.ThrowToGetFree += CreatureStuff.ThrowToGetFree;
            On.Player.IsCreatureLegalToHoldWithoutStun += CreatureStuff.IsCreatureLegalToHoldWithoutStun;
            On.Player.IsCreatureImmuneToPlayerGrabStun += CreatureStuff.IsCreatureImmuneToPlayerGrabStun;
            On.Player.GrabUpdate += CreatureStuff.GrabUpdate;
            On.Player.CanMaulCreature += CreatureStuff.CanMaulCreature;
            On.Player.Stun += CreatureStuff.PlayerStun;
            On.PlayerGraphics.InitiateSprites += CreatureStuff.PlayerGraphicsInitialize;
            On.PlayerGraphics.DrawSprites += CreatureStuff.PlayerGraphicsDraw;
            On.PlayerGraphics.AddToContainer += CreatureStuff.PlayerGraphicsAddToContainer;
            On.SaveState.LoadGame += CreatureStuff.OnLoadGame;
            On.SaveState.AddCreatureToRespawn += CreatureStuff.AddCreatureToRespawn;
            On.AbstractCreature.DropCarriedObject += CreatureStuff.DropCarriedObject;
            // Hooking the `AbstractCreature` constructor reaches every abstract creature the game
            // builds, of any type. The handler runs once per construction, so any per-creature
            // setup it does happens there.
            On.AbstractCreature.ctor += CreatureStuff.AbstractCreatureCtor;
            On.AbstractCreature.IsEnteringDen += CreatureStuff.IsEnteringDen;
            On.AbstractCreature.IsExitingDen += CreatureStuff.IsExitingDen;
            On.AbstractCreature.Move += GeneralStuff.AbstractCreatureMove;
            On.AbstractCreature.WantToStayInDenUntilEndOfCycle += CreatureStuff.WantToStayInDenUntilEndOfCycle;
            On.AbstractCreature.Update += CreatureStuff.AbstractCreatureUpdate;
            On.AbstractCreature.DrainWorldDenFlooded += CreatureStuff.DrainWorldDenFlooded;
            On.AbstractCreature.InDenUpdate += CreatureStuff.AbstractCreatureInDenUpdate;
            On.AbstractCreature.OpportunityToEnterDen += CreatureStuff.OpportunityToEnterDen;
            On.AbstractCreature.Abstractize += CreatureStuff.AbstractCreatureAbstractize;
            On.AbstractCreature.FollowedByCamera += CreatureStuff.FollowedByCamera;
            On.AbstractRoom.Update += RoomStuff.AbstractRoomUpdate;
            On.AbstractRoom.ExitIndex += RoomStuff.ExitIndex;
            On.AbstractRoom.MoveEntityToDen += GeneralStuff.MoveEntityToDen;
            On.AbstractRoom.Abstractize += RoomStuff.Abstractize;
            On.Room.AddObject += GeneralStuff.AddObject;
            On.Creature.SafariControlInputUpdate += CreatureStuff.SafariControlInputUpdate;
            On.Creature.Update += CreatureStuff.CreatureUpdate;
            On.Creature.Die += CreatureStuff.CreatureDie;
            On.Creature.NewRoom += CreatureStuff.OnNewRoom;
            On.Creature.Violence += CreatureStuff.CreatureViolence;
            On.Creature.SpitOutOfShortCut += CreatureStuff.CreatureSpitOutOfShortcut;
            On.Creature.SuckedIntoShortCut += CreatureStuff.SuckedIntoShortCut;
            // `Grasp` is a type nested in `Creature`, so its hook event sits one level deeper
            // under `On.Creature`.
            On.Creature.Grasp.Release += CreatureStuff.GraspReleaseOverride;
            On.Creature.Grab += CreatureStuff.CreatureGrab;
            On.Creature.LoseAllGrasps += CreatureStuff.LoseAllGrasps;
            On.CreatureLooker.ReevaluateLookObject += CreatureStuff.CreatureLookerReevaluateLookObject;
            On.CreatureLooker.Update += CreatureStuff.CreatureLookerUpdate;
            On.CreatureState.LoadFromString += GeneralStuff.CreatureStateLoadFromString;
            //save creature data in a story world save
            On.SaveState.AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate += GeneralStuff.AbstractCreatureToStringStoryWorld;
            ////////////////////////CreatureHooks//////////////////////////////
            On.Centipede.Shock += CentipedeStuff.CentipedeShock;
            On.Centipede.Act += CentipedeStuff.CentipedeAct;
            On.Centipede.GenerateSize += CentipedeStuff.CentipedeGenerateSize;
            On.Centipede.UpdateGrasp += CentipedeStuff.CentipedeUpdateGrasp;
            // `DoIWantToShockCreature` is declared on `CentipedeAI`, not on `Centipede`. Its hook
            // sees the AI object as `self`, while the four lines above see the creature body.
            On.CentipedeAI.DoIWantToShockCreature += CentipedeStuff.CentipedeAIDoIWantToShockCreature;

            //threat hooks
            On.Music.PlayerThreatTracker.Update += ThreatMusicStuff.ThreatTrackerUpdate;
            // `PlayerThreatTracker` lives in the game's `Music` namespace, and
            // `ThreatDetermination` is hooked alongside it. Both threat-music handlers are in
            // `ThreatMusicStuff`.
            On.ThreatDetermination.Update += ThreatMusicStuff.ThreatDetermineUpdate;



            // Lizard
            On.Lizard.ctor += LizardStuff.LizardCtor;
            On.Lizard.Violence += LizardStuff.LizardViolence;
            On.Lizard.Bite += LizardStuff.LizardBite;
            On.Lizard.AttemptBite += LizardStuff.LizardAttemptBite;
            On.Lizard.ActAnimation += LizardStuff.LizardActAnimation;
            On.Lizard.Update += LizardStuff.LizardUpdate;

            //moving
            On.Lizard.CarryObject += LizardStuff.LizardCarryObject;
            On.Lizard.Act += LizardStuff.LizardAct;
            // `MovementAnimation` is a type nested in `Lizard`, so its `Update` is a separate
            // method from `Lizard.Update` hooked above. Each needs its own handler.
            On.Lizard.MovementAnimation.Update += LizardStuff.LizardMovementAnimationUpdate;

            On.Lizard.Stun += LizardStuff.LizardStun;
            On.Lizard.GetFrameSpeed += LizardStuff.LizardFrameSpeed;
            On.Lizard.SwimBehavior += LizardStuff.LizardSwimBehavior;
            On.Lizard.TerrainImpact += LizardStuff.LizardTerrainImpact;


            // `LizardAI` declares its own `CurrentPlayerAggression`. The base-class hook on the
            // next line therefore only runs for lizards if that override calls into the base
            // method; every other AI type reaches the base hook directly.
            On.LizardAI.CurrentPlayerAggression += LizardStuff.LizardAICurrentPlayerAggression;
            On.ArtificialIntelligence.CurrentPlayerAggression += GeneralStuff.AICurrentPlayerAggression;
            // `ArtificialIntelligence.Update` is the base AI update. It is hooked here in addition
            // to type-specific AI hooks such as `ScavengerAI.Update` below, so a creature whose AI
            // calls the base method passes through both handlers.
            On.ArtificialIntelligence.Update += CreatureStuff.AIUpdate;

            // The four `LizardJumpModule` hooks cover its `Update`, its `InitiateJump` and `Jump`
            // steps, and its per-frame `JumpingUpdate`. A change to jump behaviour may span all
            // four handlers.
            On.LizardJumpModule.Update += LizardStuff.LizardJumpModuleUpdate;
            On.LizardJumpModule.InitiateJump += LizardStuff.LizardJumpModuleInitiateJump;
            On.LizardJumpModule.Jump += LizardStuff.LizardJumpModuleJump;
            On.LizardJumpModule.JumpingUpdate += LizardStuff.LizardJumpModuleJumpingUpdate;

            On.LizardAI.DoIWantToBiteThisCreature += LizardStuff.LizardOverrideBiteWant;
            // `IUseARelationshipTracker_UpdateDynamicRelationship` is HookGen's name for an
            // explicit interface implementation. The same pattern is used for `VultureAI`,
            // `ScavengerAI` and `SlugNPCAI` further down.
            On.LizardAI.IUseARelationshipTracker_UpdateDynamicRelationship += LizardStuff.LizardOverrideDynamicRelationship;

            On.LizardAI.AggressiveBehavior += LizardStuff.LizardAggressiveBehavior;
            On.LizardAI.SocialEvent += LizardStuff.LizardSocialEvent;
            On.LizardAI.DoIWantToHoldThisWithMyTongue += LizardStuff.LizardAIDoIWantToHoldThisWithMyTongue;
            On.LizardGraphics.Update += LizardStuff.LizardGraphicsUpdate;



            //vulture thingies 

            On.Vulture.Violence += VultureStuff.VultureViolence;
            On.Vulture.Collide += VultureStuff.VultureCollide;
            On.Vulture.AccessSkyGate += VultureStuff.VultureOverrideSkyGate;
            On.Vulture.Act += VultureStuff.VultureAct;
            On.Vulture.Update += VultureStuff.VultureUpdate;

            On.Vulture.UpdateNeck += VultureStuff.VultureNeckUpdate;

            On.Vulture.Carry += VultureStuff.VultureCarry;
            On.Vulture.Stun += VultureStuff.VultureStun;

            On.Vulture.DropMask += VultureStuff.VultureDropMask;
            On.Vulture.JawSlamShut += VultureStuff.VultureJawsSnapShut;
            On.Vulture.FireLaser += VultureStuff.MirosFireLaser;

            On.VultureAI.OnlyHurtDontGrab += VultureStuff.VultureOnlyHurtDontGrabOverride;
            On.VultureAI.IUseARelationshipTracker_UpdateDynamicRelationship += VultureStuff.VultureOverrideDynamicRelationship;
            // `ModuleToTrackRelationship` is also an explicit implementation of
            // `IUseARelationshipTracker`, hooked next to `UpdateDynamicRelationship` on the same
            // `VultureAI`.
            On.VultureAI.IUseARelationshipTracker_ModuleToTrackRelationship += VultureStuff.VultureOverrideAIModule;

            On.VultureGraphics.ExitShadowMode += VultureStuff.VultureExitShadowMode;
            On.VultureGraphics.DrawSprites += VultureStuff.VultureGraphicsDraw;
            On.VultureGraphics.InitiateSprites += VultureStuff.VultureInitiateSprites;
            On.VultureGraphics.ApplyPalette += VultureStuff.VultureApplyPalette;


            On.KingTusks.Update += VultureStuff.KingTuskUpdate;
            // `Tusk` is a type nested in `KingTusks`, so `Tusk.Update` and `Tusk.ShootUpdate` run
            // per tusk. `KingTusks.Update` and `TryToShoot` run on the owning object.
            On.KingTusks.Tusk.Update += VultureStuff.KingTusksTuskUpdate;
            On.KingTusks.Tusk.ShootUpdate += VultureStuff.VultureKingTusksShootUpdate;
            On.KingTusks.TryToShoot += VultureStuff.VultureKingTusksTryToShoot;
            On.VultureTentacle.Update += VultureStuff.VultureTentacleUpdate;
            On.VultureTentacle.FindGrabPos += VultureStuff.VultureTentacleFindGrabPos;

            ////scavenger
            On.Scavenger.Grab += ScavengerStuff.ScavengerGrab;
            On.Scavenger.FlyingWeapon += ScavengerStuff.ScavengerFlyingWeapon;
            On.Scavenger.LookForItemsToPickUp += ScavengerStuff.ScavengerLookForItemsToPickUp;
            On.Scavenger.FollowPath += ScavengerStuff.ScavengerFollowPath;
            On.Scavenger.Throw += ScavengerStuff.ScavengerThrow;
            On.Scavenger.Update += ScavengerStuff.ScavengerUpdate;
            On.Scavenger.MoveItemBetweenGrasps += ScavengerStuff.ScavMoveItemBetweenGrasps;
            // The suffix names the overload's parameters. `Nullable1` is HookGen's spelling of
            // `Nullable<T>`, so this is the `TryThrow` taking a `BodyChunk`, a `ViolenceType` and
            // a nullable argument. Other `TryThrow` overloads are not hooked here.
            On.Scavenger.TryThrow_BodyChunk_ViolenceType_Nullable1 += ScavengerStuff.ScavengerTryThrow;
            On.Scavenger.GraphicsModuleUpdated += ScavengerStuff.ScavGraphicsModuleUpdated;
            On.Scavenger.Act += ScavengerStuff.ScavengerControlledAct;

            On.Scavenger.JumpLogicUpdate += ScavengerStuff.ScavJumpLogicUpdate;
            On.Scavenger.InitiateJump += ScavengerStuff.ScavInitiateJump;
            On.Scavenger.Jump += ScavengerStuff.ScavJump;
            On.Scavenger.Violence += ScavengerStuff.ScavViolence;
            On.Scavenger.PrepareToJumpAnimation.Update += ScavengerStuff.ScavPrepareToJumpUpdate;


            On.ScavengerAI.ControlledBehavior += ScavengerStuff.ScavengerControlledBehavior;
            On.ScavengerAI.IUseARelationshipTracker_UpdateDynamicRelationship += ScavengerStuff.ScavengerOverrideDynamicRelationship;
            On.ScavengerAI.Update += ScavengerStuff.ScavengerAIUpdate;


            // `WorldFloodFiller` is nested in `ScavengersWorldAI`. `IsNodeAccessible_int_int` and
            // `IsRoomAccessible_int` carry parameter suffixes, and their handlers sit in
            // `RoomStuff` rather than `ScavengerStuff`.
            On.ScavengersWorldAI.WorldFloodFiller.IsNodeAccessible_int_int += RoomStuff.ScavengerWorldAIIsNodeAccessible;
            On.ScavengersWorldAI.WorldFloodFiller.IsRoomAccessible_int += RoomStuff.ScavengerWorldAIIsRoomAccessible;
            On.FliesWorldAI.GetSwarmRoomDistance += RoomStuff.FliesWorldAIGetSwarmRoomDistance;



            // Types from the game's `MoreSlugcats` namespace keep that namespace under `On`. This
            // line and the `SlugNPCAI` and `HypothermiaMeter` hooks below depend on those types
            // existing.
            On.MoreSlugcats.StowawayBug.Act += CreatureStuff.StowawayAct;
            On.MoreSlugcats.StowawayBug.CanBeGrabbed += CreatureStuff.StowAwayCanBeGrabbed;

            On.MoreSlugcats.StowawayBug.Eat += CreatureStuff.StowAwayEat;
            On.BigNeedleWorm.Swish += CreatureStuff.BigNeedleWormSwish;
            On.BigEel.Swallow += CreatureStuff.BigEelSwallow;
            On.BigEel.JawsSnap += CreatureStuff.BigEelJawsSnap;

            On.BigEel.Update += CreatureStuff.BigEelUpdate;

            On.MirosBird.Update += CreatureStuff.MirosBirdUpdate;
            On.MirosBird.Act += CreatureStuff.MirosBirdAct;
            On.MirosBird.JawSlamShut += CreatureStuff.MirosBirdJawSlamShut;
            On.MirosBird.UpdateNeck += CreatureStuff.MirosBirdNeckUpdate;

            On.Deer.Update += CreatureStuff.DeerUpdate;
            On.Deer.Act += CreatureStuff.DeerAct;

            On.MoreSlugcats.SlugNPCAI.Update += CreatureStuff.SlugNPCUpdate;
            On.MoreSlugcats.SlugNPCAI.Move += CreatureStuff.SlugNPCMove;
            On.MoreSlugcats.SlugNPCAI.DecideBehavior += CreatureStuff.SlugNPCDecideBehavior;
            On.MoreSlugcats.SlugNPCAI.Communicate += CreatureStuff.SlugNPCCommunicate;
            On.MoreSlugcats.SlugNPCAI.IUseARelationshipTracker_UpdateDynamicRelationship += CreatureStuff.SlugNPCOverrideRelationship;


            On.RoomCamera.ChangeCameraToPlayer += CreatureStuff.ChangeCameraToPlayerOverride;
            On.HUD.RainMeter.Update += GeneralStuff.RainMeterUpdate;


            On.DaddyLongLegs.Eat += CreatureStuff.DLLEat;
            On.DaddyLongLegs.Act += CreatureStuff.DLLAct;
            On.Tentacle.TentacleChunk.Update += CreatureStuff.TentacleChunkUpdate;
            On.DaddyTentacle.LookForCreaturesToHunt += CreatureStuff.DLLTentacleLookForCreaturesToHunt;
            On.DaddyTentacle.LookForSoundsToExamine += CreatureStuff.DLLTentacleLookForSoundsToExamine;
            On.DaddyTentacle.Update += CreatureStuff.DLLTentacleUpdate;
            On.DaddyTentacle.Touch += CreatureStuff.DLLTouch;

            On.GhostCreatureSedater.Update += CreatureStuff.GhostSedaterUpdate;
            On.SaveState.RainCycleTick += GeneralStuff.RainCycleTick;

            On.SaveState.BringUpToDate += GeneralStuff.SaveStateBringUpToDate;
            On.RegionState.AdaptWorldToRegionState += GeneralStuff.AdaptWorldToRegionState;
            On.RegionState.AdaptRegionStateToWorld += GeneralStuff.AdaptRegionStateToWorld;
            // The hooked member keeps the game's own lowercase name, `customOEGateRequirements`.
            On.RegionGate.customOEGateRequirements += GeneralStuff.customOEGateRequirements;

            On.RainWorldGame.Win += GameWin;

            On.Room.Update += RoomStuff.RoomUpdate;
            On.Room.ctor += RoomStuff.Roomctor;
            On.HUD.HUD.InitSinglePlayerHud += GeneralStuff.InitSinglePlayerHud;
            On.HUD.HUD.InitMultiplayerHud += GeneralStuff.InitMultiplayerHud;

            // This `RegionState` hook is handled by `CreatureToStringInDenPos`, a member of
            // `Main`, unlike the `RegionState` hooks above, which use `GeneralStuff`.
            On.RegionState.CreatureToStringInDenPos += CreatureToStringInDenPos;
            On.World.SpawnGhost += GeneralStuff.SpawnGhost;
            // The hook targets the constructor of `SSSleepoverBehavior`, a type nested in
            // `SSOracleBehavior`. Its `Update` is hooked separately further down.
            On.SSOracleBehavior.SSSleepoverBehavior.ctor += OracleStuff.OracleSleepoverBehaviorCtor;
            On.SSOracleBehavior.UrgeAlong += OracleStuff.OracleUrgeAlong;
            On.Lizard.EnterAnimation += LizardStuff.LizardEnterAnimation;
            On.EggBug.DropEggs += CreatureStuff.EggBugDropEggs;

            On.ShortcutHandler.SuckInCreature += GeneralStuff.SuckInCreatureOverride;
            On.ShortcutHandler.CreatureTakeFlight += CreatureStuff.CreatureTakeFlight;
            On.SocialEventRecognizer.SocialEvent += GeneralStuff.SocialEventRecognizerSocialEvent;
            On.Expedition.VistaChallenge.Update += GeneralStuff.VistaChallengeUpdate;
            On.ShortcutGraphics.GenerateSprites += GeneralStuff.ShortcutGraphicsGenerateSprites;
            On.ShortcutGraphics.Draw += GeneralStuff.ShortcutGraphicsDraw;
            On.ShortcutGraphics.ShortCutColor += GeneralStuff.ShortCutGraphicsShortCutColor;
            On.ShortcutHelper.AddPushOutObject += CreatureStuff.ShortcutHelperAddPushOutObject;
            On.HUD.SubregionTracker.Update += GeneralStuff.SubRegionTrackerUpdate;
            On.HUD.FoodMeter.MeterCircle.Update += GeneralStuff.MeterCircleUpdate;
            On.MoreSlugcats.HypothermiaMeter.Update += CreatureStuff.HypothermiaMeterUpdate;
            On.Spider.Crawl += CreatureStuff.SpiderCrawl;
            On.Spider.Attached += CreatureStuff.SpiderAttached;
            On.Spider.TryToAttatch += CreatureStuff.SpiderTryToAttatch;

            On.Expedition.ExpeditionGame.PursuedTracker.Update += GeneralStuff.PursuedTrackerUpdate;
            On.PoleMimic.Act += CreatureStuff.PoleMimicAct;
            On.PoleMimic.Update += CreatureStuff.PoleMimicUpdate;
            // Constructing any `GraphicsModule` and removing one through
            // `PhysicalObject.RemoveGraphicsModule` are hooked as a pair. One handler sees each
            // module created and the other sees each module dropped.
            On.GraphicsModule.ctor += CreatureStuff.CreatureGraphicsCreated;
            On.PhysicalObject.RemoveGraphicsModule += CreatureStuff.CreatureGraphicsRemoved;


            On.MoreSlugcats.MSCRoomSpecificScript.AddRoomSpecificScript += GeneralStuff.MSCRoomSpecificScript;
            On.TentaclePlant.Update += CreatureStuff.TentaclePlantUpdate;
            On.AirBreatherCreature.Update += CreatureStuff.AirBreatherUpdate;
            On.ArenaGameSession.PlayersStillActive += GeneralStuff.ArenaPlayersStillActive;
            On.Water.Update += GeneralStuff.WaterUpdate;
            On.Weapon.HitThisObject += GeneralStuff.WeaponHitThisObject;

            On.WorldLoader.FindRoomFile += RoomStuff.FindRoomFileOverride;
            // `ShouldThisCritterRespawn` and `HowManyOfThisCritterShouldRespawn` both belong to
            // `WorldLoader`. They are hooked together so a respawn decision and its count come
            // from handlers in the same class.
            On.WorldLoader.ShouldThisCritterRespawn += CreatureStuff.LineageShouldThisCritterRespawn;
            On.WorldLoader.HowManyOfThisCritterShouldRespawn += CreatureStuff.HowManyOfThisCritterShouldRespawn;


            On.PathFinder.PathingCellAtWorldCoordinate += RoomStuff.PathingCellAtWorldCoordinate;
            On.PathFinder.AITileAtWorldCoordinate += RoomStuff.AITileAtWorldCoordinate;
            On.PathFinder.AwayFromForbiddenEntrance += RoomStuff.AwayFromForbiddenEntrance;
            On.PathFinder.ForbiddenEntranceDist += RoomStuff.ForbiddenEntranceDist;

            On.Menu.ControlMap.ctor += GeneralStuff.ControlMapctor;

            On.RoomCamera.SpriteLeaser.Update += GeneralStuff.SpriteLeaserDraw;
            On.RoomCamera.ApplyPositionChange += GeneralStuff.ApplyPositionChange;
            On.RoomCamera.ChangeRoom += GeneralStuff.ChangeRoom;

            // The two `PlaySound` lines hook two different overloads, one positioned on a
            // `BodyChunk` and one on a `Vector2`. Sounds played through any other overload reach
            // neither handler.
            On.Room.PlaySound_SoundID_BodyChunk_bool_float_float_bool += GeneralStuff.PlaySound_SoundID_BodyChunk_bool_float_float_bool;
            On.Room.PlaySound_SoundID_Vector2_float_float += GeneralStuff.PlaySound_SoundID_Vector2_float_float;
            On.RoomRealizer.CanAbstractizeRoom += RoomStuff.RoomRealizerCanAbstractizeRoom;

            On.HUD.Map.Draw += GeneralStuff.HUDMapDraw;
            On.JollyCoop.JollyHUD.JollyMeter.Update += GeneralStuff.JollyMeterUpdate;
            On.JollyCoop.JollyCustom.WarpAndRevivePlayer += GeneralStuff.WarpAndRevivePlayer;

            On.SSOracleBehavior.PebblesConversation.AddEvents += OracleStuff.PebblesDialogue;
            On.SSOracleBehavior.Update += OracleStuff.PebblesUpdate;
            On.SSOracleBehavior.ThrowOutBehavior.Update += OracleStuff.PebblesThrowOutUpdate;
            On.SSOracleBehavior.SSOracleMeetWhite.NextCommunication += OracleStuff.OracleNextCommunication;
            On.SSOracleBehavior.SSOracleMeetWhite.Update += OracleStuff.OracleMeetWhiteUpdate;
            On.SSOracleBehavior.SSSleepoverBehavior.Update += OracleStuff.OracleSleepOverBehaviorUpdate;
            On.SSOracleBehavior.SeePlayer += OracleStuff.OracleSeePlayer;

            On.ModManager.CheckInitIssues += GeneralStuff.CheckInitIssuesOverride;

            On.ShelterDoor.Close += GeneralStuff.ShelterDoorClose;

            // `Custom.BetweenRoomsDistance` is a static method, so the handler's `orig` delegate
            // takes no instance. The handler receives only the method's own arguments.
            On.RWCustom.Custom.BetweenRoomsDistance += RoomStuff.BetweenRoomsDistance;


            // `VoidSeaScene` lives in the game's `VoidSea` namespace, and its two handlers come
            // from `VoidSeaHooks`.
            On.VoidSea.VoidSeaScene.Update += VoidSeaHooks.VoidSeaSceneUpdate;
            On.VoidSea.VoidSeaScene.VoidSeaTreatment += VoidSeaHooks.VoidSeaSceneVoidSeaTreatment;

            // The array length must match the highest index assigned below plus one. Indexes 0
            // through 13 fill all fourteen slots, so adding another getter detour means raising
            // the size first, or the assignment throws `IndexOutOfRangeException`. Holding each
            // `Hook` here keeps a handle on it, and disposing a `Hook` removes its detour.
            modHooks = new Hook[14];
            // Each entry pairs a public instance property's getter, found by name through
            // reflection, with a public static replacement, also found by name. Both names are
            // strings, so a rename on either side still compiles. A property that isn't found
            // makes `GetProperty` return null, and `GetGetMethod` then throws before any IL hook
            // is installed.
            modHooks[0] = setupHook(typeof(Creature).GetProperty("safariControlled", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("Creature_OverrideSafariControlled", BindingFlags.Static | BindingFlags.Public));
            modHooks[1] = setupHook(typeof(Creature).GetProperty("DangerPos", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("DangerPos", BindingFlags.Static | BindingFlags.Public));
            modHooks[2] = setupHook(typeof(Creature).GetProperty("Hypothermia", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(CreatureStuff).GetMethod("getHypothermia", BindingFlags.Static | BindingFlags.Public));
            modHooks[3] = setupHook(typeof(Vulture).GetProperty("ChargingSnap", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(VultureStuff).GetMethod("VultureChargingSnap", BindingFlags.Static | BindingFlags.Public));
            modHooks[4] = setupHook(typeof(Vulture).GetProperty("Snapping", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(VultureStuff).GetMethod("VultureSnapping", BindingFlags.Static | BindingFlags.Public));
            // The property is looked up under its exact lowercase name `slugPupMaxCount`.
            // `GetProperty` matches case-sensitively with these flags, so the spelling must stay
            // as is.
            modHooks[5] = setupHook(typeof(StoryGameSession).GetProperty("slugPupMaxCount", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("OverrideSlugPupMaxCount", BindingFlags.Static | BindingFlags.Public));
            modHooks[6] = setupHook(typeof(Player).GetProperty("RevealMap", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("CreatureRevealMap", BindingFlags.Static | BindingFlags.Public));
            modHooks[7] = setupHook(typeof(Player).GetProperty("MapDiscoveryActive", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("MapDiscoveryActiveOverride", BindingFlags.Static | BindingFlags.Public));
            modHooks[8] = setupHook(typeof(Scavenger).GetProperty("IsControlPointing", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("ScavControlPointing", BindingFlags.Static | BindingFlags.Public));
            modHooks[9] = setupHook(typeof(ThreatTracker.ThreatCreature).GetProperty("CurrentThreat", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("CurrentThreatOverride", BindingFlags.Static | BindingFlags.Public));

            // Unlike the other entries, the replacement here is looked up on `Main` itself. It
            // must be a public static member of this class, or `GetMethod` returns null.
            modHooks[10] = setupHook(typeof(RainWorldGame).GetProperty("PlayersToProgressOrWin", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(Main).GetMethod("PlayersToProgressOrWinOverride", BindingFlags.Static | BindingFlags.Public));

            //EggBugGraphics.ShowEggs.get
            modHooks[11] = setupHook(typeof(EggBugGraphics).GetProperty("ShowEggs", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(CreatureStuff).GetMethod("EggBugShowEggs", BindingFlags.Static | BindingFlags.Public));

            // `Player.Karma` is replaced through the same pattern. `GetMethod` with `Static` and
            // `Public` only finds the handler if it is declared public static.
            modHooks[12] = setupHook(typeof(Player).GetProperty("Karma", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("PlayerKarma", BindingFlags.Static | BindingFlags.Public));
            // This is the last slot, index 13. `RealizedPlayerFollowedByCamera` is a property on
            // `RainWorldGame`, not on `Player`.
            modHooks[13] = setupHook(typeof(RainWorldGame).GetProperty("RealizedPlayerFollowedByCamera", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(GeneralStuff).GetMethod("getRealizedPlayerFollowedByCamera", BindingFlags.Static | BindingFlags.Public));

            // Only the IL hooks sit inside this block. An IL manipulator runs when its `+=`
            // executes and rewrites the target body right then, so a failure to match the expected
            // instructions surfaces at that line.
            try
            {
                // Once one subscription throws, the remaining lines in the block are skipped. The
                // order of these lines therefore decides which IL hooks are still in place after a
                // failure.
                IL.LizardTongue.LashOut += LizardStuff.ILLizardTongueLashOut;
                IL.LizardTongue.Update += LizardStuff.ILLizardTongueUpdate;
                // `AirBreatherCreature.Update` also has an `On` hook above. The IL rewrite changes
                // the body that runs when that `On` handler calls `orig`.
                IL.AirBreatherCreature.Update += CreatureStuff.ILAirBreatherUpdate;
                IL.RegionGate.PlayersStandingStill += GeneralStuff.RegionGatePlayersStandingStill;
                // For `StowawayBug`, the `On` hooks cover `Act`, `CanBeGrabbed` and `Eat`, while
                // this IL hook rewrites its `Update`.
                IL.MoreSlugcats.StowawayBug.Update += CreatureStuff.ILStowAwayUpdate;
                IL.ShortcutHandler.Update += GeneralStuff.ILShortcutHandlerUpdate;
                IL.ShortcutHandler.FlyingCreatureArrivedInRealizedRoom += GeneralStuff.ILFlyingCreatureArrivedInRealizedRoom;
                IL.ScavengersWorldAI.Update += GeneralStuff.ILScavengersWorldAIUpdate;
                // `SaveState.BringUpToDate` is also wrapped by an `On` handler above. This IL hook
                // rewrites the body that handler reaches through `orig`, so both must agree on
                // what that body does.
                IL.SaveState.BringUpToDate += GeneralStuff.ILSaveStateBringUpToDate;
            }
            catch (SystemException e)
            {
                // After logging, the method returns normally. `hooksApplied` stays true and every
                // `On` and getter hook stays in place, but IL hooks after the failing line are
                // missing. Exceptions not derived from `SystemException` are not caught here and
                // leave the method.
                logger.LogError(e);
            }
            

            
            
            
        }

    }
}
