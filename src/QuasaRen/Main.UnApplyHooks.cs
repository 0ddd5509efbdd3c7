/*
 * Removes the game hooks listed here in three stages: it unsubscribes each handler from the
 * generated On events, disposes the Hook objects held in modHooks, and then unsubscribes the IL
 * manipulators. The static hooksApplied flag gates all of this work, so the body runs only while
 * that flag is true, and a second call does nothing. The handlers sit in helper types such as
 * CreatureStuff, LizardStuff, VultureStuff, RoomStuff and OracleStuff. Each -= can find the
 * handler added earlier because C# delegate equality compares the method and the target. Only
 * failures while removing the IL hooks are caught and logged.
 */
using System;
using System.Security.Permissions;
using BepInEx;
using UnityEngine;
using HUD;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using RWCustom;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using On.Expedition;
using Expedition;
using MonoMod.RuntimeDetour;
using VoidSea;

namespace QuasaRen;

public partial class Main : BaseUnityPlugin
{
    #region UN-HOOKS!

    public static void UnApplyHooks()
    {
        // When the flag is already false, nothing below runs: no On removals, no disposal of
        // modHooks and no IL removals. Whatever modHooks holds is left as it is.
        if (!hooksApplied) return;
        // The flag is cleared before any detaching. If a later step throws, the flag already reads
        // false, so a repeat call stops at the guard instead of trying again.
        hooksApplied = false;
        // Each removal passes the same method that was subscribed. A delegate created from a
        // method group here is a new instance but compares equal to the one added earlier with the
        // same method and target. A handler that was added but has no matching line here stays
        // attached.
        On.RainWorldGame.GameOver -= CreatureStuff.Game_Over;
        On.RainWorldGame.ctor -= GeneralStuff.RainworldGameCtor;
        On.RainWorldGame.Update -= GameUpdate;
        On.Player.Die -= CreatureStuff.Player_Die;
        On.Player.Destroy -= CreatureStuff.PlyDestroy;
        On.Player.PermaDie -= CreatureStuff.Player_PermaDie;
        On.Player.Update -= CreatureStuff.Player_Update;
        On.Player.SlugcatGrab -= CreatureStuff.SlugcatGrab;
        On.Player.AllowGrabbingBatflys -= CreatureStuff.Player_AllowGrabbingBatflys;
        On.Player.Grabbed -= CreatureStuff.Player_Grabbed;
        On.Player.Grabability -= CreatureStuff.PlayerGrabability;
        On.Player.EatMeatUpdate -= Player_ReviveCorpse;
        On.Player.ObjectEaten -= CreatureStuff.PlayerObjectEaten;
        On.Player.DeathByBiteMultiplier -= CreatureStuff.DeathByBiteMultiplierOverride;
        // FoodInRoom has two overloads, and their event names carry the parameter types as a
        // suffix. Each overload therefore has its own event, and both must be removed separately.
        On.Player.FoodInRoom_bool -= GeneralStuff.FoodInRoom_bool;
        On.Player.FoodInRoom_Room_bool -= GeneralStuff.FoodInRoom_Room_bool;
        On.Player.ThrowToGetFree -= CreatureStuff.ThrowToGetFree;
        On.Player.IsCreatureLegalToHoldWithoutStun -= CreatureStuff.IsCreatureLegalToHoldWithoutStun;
        On.Player.IsCreatureImmuneToPlayerGrabStun -= CreatureStuff.IsCreatureImmuneToPlayerGrabStun;
        On.Player.GrabUpdate -= CreatureStuff.GrabUpdate;
        On.Player.CanMaulCreature -= CreatureStuff.CanMaulCreature;
        On.Player.Stun -= CreatureStuff.PlayerStun;
        On.PlayerGraphics.InitiateSprites -= CreatureStuff.PlayerGraphicsInitialize;
        On.PlayerGraphics.DrawSprites -= CreatureStuff.PlayerGraphicsDraw;
        On.PlayerGraphics.AddToContainer -= CreatureStuff.PlayerGraphicsAddToContainer;
        On.SaveState.LoadGame -= CreatureStuff.OnLoadGame;
        On.SaveState.AddCreatureToRespawn -= CreatureStuff.AddCreatureToRespawn;
        On.AbstractCreature.DropCarriedObject -= CreatureStuff.DropCarriedObject;
        // A ctor event hooks a constructor. Removing it affects only objects built after this
        // point. Objects already constructed keep whatever state the handler gave them.
        On.AbstractCreature.ctor -= CreatureStuff.AbstractCreatureCtor;
        On.AbstractCreature.IsEnteringDen -= CreatureStuff.IsEnteringDen;
        On.AbstractCreature.IsExitingDen -= CreatureStuff.IsExitingDen;
        On.AbstractCreature.Move -= GeneralStuff.AbstractCreatureMove;
        On.AbstractCreature.WantToStayInDenUntilEndOfCycle -= CreatureStuff.WantToStayInDenUntilEndOfCycle;
        On.AbstractCreature.Update -= CreatureStuff.AbstractCreatureUpdate;
        On.AbstractCreature.DrainWorldDenFlooded -= CreatureStuff.DrainWorldDenFlooded;
        On.AbstractCreature.InDenUpdate -= CreatureStuff.AbstractCreatureInDenUpdate;
        On.AbstractCreature.OpportunityToEnterDen -= CreatureStuff.OpportunityToEnterDen;
        On.AbstractCreature.Abstractize -= CreatureStuff.AbstractCreatureAbstractize;
        On.AbstractCreature.FollowedByCamera -= CreatureStuff.FollowedByCamera;
        On.AbstractRoom.Update -= RoomStuff.AbstractRoomUpdate;
        On.AbstractRoom.ExitIndex -= RoomStuff.ExitIndex;
        On.AbstractRoom.MoveEntityToDen -= GeneralStuff.MoveEntityToDen;
        On.AbstractRoom.Abstractize -= RoomStuff.Abstractize;
        On.Room.AddObject -= GeneralStuff.AddObject;
        On.Creature.SafariControlInputUpdate -= CreatureStuff.SafariControlInputUpdate;
        On.Creature.Update -= CreatureStuff.CreatureUpdate;
        On.Creature.Die -= CreatureStuff.CreatureDie;
        On.Creature.NewRoom -= CreatureStuff.OnNewRoom;
        On.Creature.Violence -= CreatureStuff.CreatureViolence;
        On.Creature.SpitOutOfShortCut -= CreatureStuff.CreatureSpitOutOfShortcut;
        On.Creature.SuckedIntoShortCut -= CreatureStuff.SuckedIntoShortCut;
        // Grasp is a nested type of Creature, so its event sits under On.Creature.Grasp.
        // Lizard.MovementAnimation, KingTusks.Tusk, Scavenger.PrepareToJumpAnimation and the
        // SSOracleBehavior sub-behaviours below follow the same nesting.
        On.Creature.Grasp.Release -= CreatureStuff.GraspReleaseOverride;
        On.Creature.Grab -= CreatureStuff.CreatureGrab;
        On.Creature.LoseAllGrasps -= CreatureStuff.LoseAllGrasps;
        On.CreatureLooker.ReevaluateLookObject -= CreatureStuff.CreatureLookerReevaluateLookObject;
        On.CreatureLooker.Update -= CreatureStuff.CreatureLookerUpdate;
        On.CreatureState.LoadFromString -= GeneralStuff.CreatureStateLoadFromString;
        // The long event name encodes the parameter list (AbstractCreature, WorldCoordinate),
        // which selects one overload of AbstractCreatureToStringStoryWorld. The handler must have
        // the delegate type of that same event.
        On.SaveState.AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate -=
            GeneralStuff.AbstractCreatureToStringStoryWorld;
        On.Centipede.Shock -= CentipedeStuff.CentipedeShock;
        On.Centipede.Act -= CentipedeStuff.CentipedeAct;
        On.Centipede.GenerateSize -= CentipedeStuff.CentipedeGenerateSize;
        On.Centipede.UpdateGrasp -= CentipedeStuff.CentipedeUpdateGrasp;
        On.CentipedeAI.DoIWantToShockCreature -= CentipedeStuff.CentipedeAIDoIWantToShockCreature;
        On.Music.PlayerThreatTracker.Update -= ThreatMusicStuff.ThreatTrackerUpdate;
        On.ThreatDetermination.Update -= ThreatMusicStuff.ThreatDetermineUpdate;
        On.Lizard.ctor -= LizardStuff.LizardCtor;
        On.Lizard.Violence -= LizardStuff.LizardViolence;
        On.Lizard.Bite -= LizardStuff.LizardBite;
        On.Lizard.AttemptBite -= LizardStuff.LizardAttemptBite;
        On.Lizard.ActAnimation -= LizardStuff.LizardActAnimation;
        On.Lizard.Update -= LizardStuff.LizardUpdate;
        On.Lizard.CarryObject -= LizardStuff.LizardCarryObject;
        On.Lizard.Act -= LizardStuff.LizardAct;
        On.Lizard.MovementAnimation.Update -= LizardStuff.LizardMovementAnimationUpdate;
        On.Lizard.Stun -= LizardStuff.LizardStun;
        On.Lizard.GetFrameSpeed -= LizardStuff.LizardFrameSpeed;
        On.Lizard.SwimBehavior -= LizardStuff.LizardSwimBehavior;
        On.Lizard.TerrainImpact -= LizardStuff.LizardTerrainImpact;
        On.LizardAI.CurrentPlayerAggression -= LizardStuff.LizardAICurrentPlayerAggression;
        // The hook on the base ArtificialIntelligence method and the hook on LizardAI's own
        // CurrentPlayerAggression are separate events. Each is therefore removed on its own line.
        On.ArtificialIntelligence.CurrentPlayerAggression -= GeneralStuff.AICurrentPlayerAggression;
        On.ArtificialIntelligence.Update -= CreatureStuff.AIUpdate;
        On.LizardJumpModule.Update -= LizardStuff.LizardJumpModuleUpdate;
        On.LizardJumpModule.InitiateJump -= LizardStuff.LizardJumpModuleInitiateJump;
        On.LizardJumpModule.Jump -= LizardStuff.LizardJumpModuleJump;
        On.LizardJumpModule.JumpingUpdate -= LizardStuff.LizardJumpModuleJumpingUpdate;
        On.LizardAI.DoIWantToBiteThisCreature -= LizardStuff.LizardOverrideBiteWant;
        // This event name joins the interface name with the member name, so it targets
        // UpdateDynamicRelationship as implemented by LizardAI. VultureAI, ScavengerAI and
        // SlugNPCAI each expose their own event for the same member, and each is removed
        // separately further down.
        On.LizardAI.IUseARelationshipTracker_UpdateDynamicRelationship -= LizardStuff.LizardOverrideDynamicRelationship;
        On.LizardAI.AggressiveBehavior -= LizardStuff.LizardAggressiveBehavior;
        On.LizardAI.SocialEvent -= LizardStuff.LizardSocialEvent;
        On.LizardAI.DoIWantToHoldThisWithMyTongue -= LizardStuff.LizardAIDoIWantToHoldThisWithMyTongue;
        On.LizardGraphics.Update -= LizardStuff.LizardGraphicsUpdate;
        On.Vulture.Violence -= VultureStuff.VultureViolence;
        On.Vulture.Collide -= VultureStuff.VultureCollide;
        On.Vulture.AccessSkyGate -= VultureStuff.VultureOverrideSkyGate;
        On.Vulture.Act -= VultureStuff.VultureAct;
        On.Vulture.Update -= VultureStuff.VultureUpdate;
        On.Vulture.UpdateNeck -= VultureStuff.VultureNeckUpdate;
        On.Vulture.Carry -= VultureStuff.VultureCarry;
        On.Vulture.Stun -= VultureStuff.VultureStun;
        On.Vulture.DropMask -= VultureStuff.VultureDropMask;
        On.Vulture.JawSlamShut -= VultureStuff.VultureJawsSnapShut;
        On.Vulture.FireLaser -= VultureStuff.MirosFireLaser;
        On.VultureTentacle.Update -= VultureStuff.VultureTentacleUpdate;
        On.VultureTentacle.FindGrabPos -= VultureStuff.VultureTentacleFindGrabPos;
        On.KingTusks.Update -= VultureStuff.KingTuskUpdate;
        On.KingTusks.Tusk.Update -= VultureStuff.KingTusksTuskUpdate;
        On.KingTusks.Tusk.ShootUpdate -= VultureStuff.VultureKingTusksShootUpdate;
        On.KingTusks.TryToShoot -= VultureStuff.VultureKingTusksTryToShoot;
        On.VultureAI.OnlyHurtDontGrab -= VultureStuff.VultureOnlyHurtDontGrabOverride;
        On.VultureAI.IUseARelationshipTracker_UpdateDynamicRelationship -= VultureStuff.VultureOverrideDynamicRelationship;
        On.VultureAI.IUseARelationshipTracker_ModuleToTrackRelationship -= VultureStuff.VultureOverrideAIModule;
        On.VultureGraphics.ExitShadowMode -= VultureStuff.VultureExitShadowMode;
        On.VultureGraphics.DrawSprites -= VultureStuff.VultureGraphicsDraw;
        On.VultureGraphics.InitiateSprites -= VultureStuff.VultureInitiateSprites;
        On.VultureGraphics.ApplyPalette -= VultureStuff.VultureApplyPalette;
        On.Scavenger.Grab -= ScavengerStuff.ScavengerGrab;
        On.Scavenger.FlyingWeapon -= ScavengerStuff.ScavengerFlyingWeapon;
        On.Scavenger.LookForItemsToPickUp -= ScavengerStuff.ScavengerLookForItemsToPickUp;
        On.Scavenger.FollowPath -= ScavengerStuff.ScavengerFollowPath;
        On.Scavenger.Throw -= ScavengerStuff.ScavengerThrow;
        On.Scavenger.Update -= ScavengerStuff.ScavengerUpdate;
        On.Scavenger.MoveItemBetweenGrasps -= ScavengerStuff.ScavMoveItemBetweenGrasps;
        // The suffix spells out the parameter types of one TryThrow overload. Nullable1 is the
        // generic Nullable type with its arity. The suffix must match exactly for this overload's
        // event to be the one removed.
        On.Scavenger.TryThrow_BodyChunk_ViolenceType_Nullable1 -= ScavengerStuff.ScavengerTryThrow;
        On.Scavenger.GraphicsModuleUpdated -= ScavengerStuff.ScavGraphicsModuleUpdated;
        On.Scavenger.Act -= ScavengerStuff.ScavengerControlledAct;
        On.Scavenger.JumpLogicUpdate -= ScavengerStuff.ScavJumpLogicUpdate;
        On.Scavenger.InitiateJump -= ScavengerStuff.ScavInitiateJump;
        On.Scavenger.Jump -= ScavengerStuff.ScavJump;
        On.Scavenger.Violence -= ScavengerStuff.ScavViolence;
        On.Scavenger.PrepareToJumpAnimation.Update -= ScavengerStuff.ScavPrepareToJumpUpdate;
        On.ScavengerAI.ControlledBehavior -= ScavengerStuff.ScavengerControlledBehavior;
        On.ScavengerAI.IUseARelationshipTracker_UpdateDynamicRelationship -= ScavengerStuff.ScavengerOverrideDynamicRelationship;
        On.ScavengerAI.Update -= ScavengerStuff.ScavengerAIUpdate;
        On.ScavengersWorldAI.WorldFloodFiller.IsNodeAccessible_int_int -= RoomStuff.ScavengerWorldAIIsNodeAccessible;
        On.ScavengersWorldAI.WorldFloodFiller.IsRoomAccessible_int -= RoomStuff.ScavengerWorldAIIsRoomAccessible;
        On.FliesWorldAI.GetSwarmRoomDistance -= RoomStuff.FliesWorldAIGetSwarmRoomDistance;
        // The On.MoreSlugcats, On.Expedition, On.JollyCoop, On.Menu and On.VoidSea paths mirror
        // the game namespaces that hold the hooked types. A hooked type's namespace decides where
        // its event is found.
        On.MoreSlugcats.StowawayBug.Act -= CreatureStuff.StowawayAct;
        On.MoreSlugcats.StowawayBug.CanBeGrabbed -= CreatureStuff.StowAwayCanBeGrabbed;
        On.MoreSlugcats.StowawayBug.Eat -= CreatureStuff.StowAwayEat;
        On.BigNeedleWorm.Swish -= CreatureStuff.BigNeedleWormSwish;
        On.BigEel.Swallow -= CreatureStuff.BigEelSwallow;
        On.BigEel.JawsSnap -= CreatureStuff.BigEelJawsSnap;
        On.BigEel.Update -= CreatureStuff.BigEelUpdate;
        On.MirosBird.Update -= CreatureStuff.MirosBirdUpdate;
        On.MirosBird.Act -= CreatureStuff.MirosBirdAct;
        On.MirosBird.JawSlamShut -= CreatureStuff.MirosBirdJawSlamShut;
        On.MirosBird.UpdateNeck -= CreatureStuff.MirosBirdNeckUpdate;
        On.Deer.Update -= CreatureStuff.DeerUpdate;
        On.Deer.Act -= CreatureStuff.DeerAct;
        On.MoreSlugcats.SlugNPCAI.Update -= CreatureStuff.SlugNPCUpdate;
        On.MoreSlugcats.SlugNPCAI.Move -= CreatureStuff.SlugNPCMove;
        On.MoreSlugcats.SlugNPCAI.DecideBehavior -= CreatureStuff.SlugNPCDecideBehavior;
        On.MoreSlugcats.SlugNPCAI.Communicate -= CreatureStuff.SlugNPCCommunicate;
        On.MoreSlugcats.SlugNPCAI.IUseARelationshipTracker_UpdateDynamicRelationship -= CreatureStuff.SlugNPCOverrideRelationship;
        On.RoomCamera.ChangeCameraToPlayer -= CreatureStuff.ChangeCameraToPlayerOverride;
        On.HUD.RainMeter.Update -= GeneralStuff.RainMeterUpdate;
        On.DaddyLongLegs.Eat -= CreatureStuff.DLLEat;
        On.DaddyLongLegs.Act -= CreatureStuff.DLLAct;
        On.Tentacle.TentacleChunk.Update -= CreatureStuff.TentacleChunkUpdate;
        On.DaddyTentacle.LookForCreaturesToHunt -= CreatureStuff.DLLTentacleLookForCreaturesToHunt;
        On.DaddyTentacle.LookForSoundsToExamine -= CreatureStuff.DLLTentacleLookForSoundsToExamine;
        On.DaddyTentacle.Update -= CreatureStuff.DLLTentacleUpdate;
        On.DaddyTentacle.Touch -= CreatureStuff.DLLTouch;
        On.GhostCreatureSedater.Update -= CreatureStuff.GhostSedaterUpdate;
        On.SaveState.RainCycleTick -= GeneralStuff.RainCycleTick;
        // SaveState.BringUpToDate is hooked twice: once here as an On hook, and once by an IL
        // manipulator in the try block below. Both must go before the method runs without this
        // mod's changes.
        On.SaveState.BringUpToDate -= GeneralStuff.SaveStateBringUpToDate;
        On.RegionState.AdaptWorldToRegionState -= GeneralStuff.AdaptWorldToRegionState;
        On.RegionState.AdaptRegionStateToWorld -= GeneralStuff.AdaptRegionStateToWorld;
        On.RegionGate.customOEGateRequirements -= GeneralStuff.customOEGateRequirements;
        // GameWin, GameUpdate, Player_ReviveCorpse and CreatureToStringInDenPos are written
        // without a helper type prefix. They therefore resolve to members reachable from Main
        // itself.
        On.RainWorldGame.Win -= GameWin;
        On.Room.Update -= RoomStuff.RoomUpdate;
        On.Room.ctor -= RoomStuff.Roomctor;
        On.HUD.HUD.InitSinglePlayerHud -= GeneralStuff.InitSinglePlayerHud;
        On.HUD.HUD.InitMultiplayerHud -= GeneralStuff.InitMultiplayerHud;
        On.RegionState.CreatureToStringInDenPos -= CreatureToStringInDenPos;
        On.World.SpawnGhost -= GeneralStuff.SpawnGhost;
        On.SSOracleBehavior.SSSleepoverBehavior.ctor -= OracleStuff.OracleSleepoverBehaviorCtor;
        On.SSOracleBehavior.UrgeAlong -= OracleStuff.OracleUrgeAlong;
        On.Lizard.EnterAnimation -= LizardStuff.LizardEnterAnimation;
        On.EggBug.DropEggs -= CreatureStuff.EggBugDropEggs;
        On.ShortcutHandler.SuckInCreature -= GeneralStuff.SuckInCreatureOverride;
        On.ShortcutHandler.CreatureTakeFlight -= CreatureStuff.CreatureTakeFlight;
        On.SocialEventRecognizer.SocialEvent -= GeneralStuff.SocialEventRecognizerSocialEvent;
        On.Expedition.VistaChallenge.Update -= GeneralStuff.VistaChallengeUpdate;
        On.ShortcutGraphics.GenerateSprites -= GeneralStuff.ShortcutGraphicsGenerateSprites;
        On.ShortcutGraphics.Draw -= GeneralStuff.ShortcutGraphicsDraw;
        On.ShortcutGraphics.ShortCutColor -= GeneralStuff.ShortCutGraphicsShortCutColor;
        On.ShortcutHelper.AddPushOutObject -= CreatureStuff.ShortcutHelperAddPushOutObject;
        On.HUD.SubregionTracker.Update -= GeneralStuff.SubRegionTrackerUpdate;
        On.HUD.FoodMeter.MeterCircle.Update -= GeneralStuff.MeterCircleUpdate;
        On.MoreSlugcats.HypothermiaMeter.Update -= CreatureStuff.HypothermiaMeterUpdate;
        On.Spider.Crawl -= CreatureStuff.SpiderCrawl;
        On.Spider.Attached -= CreatureStuff.SpiderAttached;
        On.Spider.TryToAttatch -= CreatureStuff.SpiderTryToAttatch;
        On.Expedition.ExpeditionGame.PursuedTracker.Update -= GeneralStuff.PursuedTrackerUpdate;
        On.PoleMimic.Act -= CreatureStuff.PoleMimicAct;
        On.PoleMimic.Update -= CreatureStuff.PoleMimicUpdate;
        On.GraphicsModule.ctor -= CreatureStuff.CreatureGraphicsCreated;
        On.PhysicalObject.RemoveGraphicsModule -= CreatureStuff.CreatureGraphicsRemoved;
        On.MoreSlugcats.MSCRoomSpecificScript.AddRoomSpecificScript -= GeneralStuff.MSCRoomSpecificScript;
        On.TentaclePlant.Update -= CreatureStuff.TentaclePlantUpdate;
        // AirBreatherCreature.Update also carries an IL manipulator, removed in the try block
        // below. Removing only this On hook would leave the IL edits in place.
        On.AirBreatherCreature.Update -= CreatureStuff.AirBreatherUpdate;
        On.ArenaGameSession.PlayersStillActive -= GeneralStuff.ArenaPlayersStillActive;
        On.Water.Update -= GeneralStuff.WaterUpdate;
        On.Weapon.HitThisObject -= GeneralStuff.WeaponHitThisObject;
        On.WorldLoader.FindRoomFile -= RoomStuff.FindRoomFileOverride;
        On.WorldLoader.ShouldThisCritterRespawn -= CreatureStuff.LineageShouldThisCritterRespawn;
        On.WorldLoader.HowManyOfThisCritterShouldRespawn -= CreatureStuff.HowManyOfThisCritterShouldRespawn;
        On.PathFinder.PathingCellAtWorldCoordinate -= RoomStuff.PathingCellAtWorldCoordinate;
        On.PathFinder.AITileAtWorldCoordinate -= RoomStuff.AITileAtWorldCoordinate;
        On.PathFinder.AwayFromForbiddenEntrance -= RoomStuff.AwayFromForbiddenEntrance;
        On.PathFinder.ForbiddenEntranceDist -= RoomStuff.ForbiddenEntranceDist;
        On.Menu.ControlMap.ctor -= GeneralStuff.ControlMapctor;
        On.RoomCamera.SpriteLeaser.Update -= GeneralStuff.SpriteLeaserDraw;
        On.RoomCamera.ApplyPositionChange -= GeneralStuff.ApplyPositionChange;
        On.RoomCamera.ChangeRoom -= GeneralStuff.ChangeRoom;
        // Room.PlaySound has several overloads. These lines unhook only the two whose parameter
        // lists appear in the event names, and any other overload is not touched by them.
        On.Room.PlaySound_SoundID_BodyChunk_bool_float_float_bool -= GeneralStuff.PlaySound_SoundID_BodyChunk_bool_float_float_bool;
        On.Room.PlaySound_SoundID_Vector2_float_float -= GeneralStuff.PlaySound_SoundID_Vector2_float_float;
        On.RoomRealizer.CanAbstractizeRoom -= RoomStuff.RoomRealizerCanAbstractizeRoom;
        // The missing space before -= makes no difference; this is the same unsubscription as on
        // the other lines.
        On.HUD.Map.Draw-= GeneralStuff.HUDMapDraw;
        On.JollyCoop.JollyHUD.JollyMeter.Update -= GeneralStuff.JollyMeterUpdate;
        On.JollyCoop.JollyCustom.WarpAndRevivePlayer -= GeneralStuff.WarpAndRevivePlayer;
        On.SSOracleBehavior.PebblesConversation.AddEvents -= OracleStuff.PebblesDialogue;
        On.SSOracleBehavior.Update -= OracleStuff.PebblesUpdate;
        On.SSOracleBehavior.ThrowOutBehavior.Update -= OracleStuff.PebblesThrowOutUpdate;
        On.SSOracleBehavior.SSOracleMeetWhite.NextCommunication -= OracleStuff.OracleNextCommunication;
        On.SSOracleBehavior.SSOracleMeetWhite.Update -= OracleStuff.OracleMeetWhiteUpdate;
        On.SSOracleBehavior.SSSleepoverBehavior.Update -= OracleStuff.OracleSleepOverBehaviorUpdate;
        On.SSOracleBehavior.SeePlayer -= OracleStuff.OracleSeePlayer;
        On.ModManager.CheckInitIssues -= GeneralStuff.CheckInitIssuesOverride;
        On.ShelterDoor.Close -= GeneralStuff.ShelterDoorClose;
        // RWCustom.Custom is the utility type that holds BetweenRoomsDistance. A hook on a static
        // method is removed the same way as one on an instance method, with a delegate for the
        // same handler.
        On.RWCustom.Custom.BetweenRoomsDistance -= RoomStuff.BetweenRoomsDistance;
        On.VoidSea.VoidSeaScene.Update -= VoidSeaHooks.VoidSeaSceneUpdate;
        On.VoidSea.VoidSeaScene.VoidSeaTreatment -= VoidSeaHooks.VoidSeaSceneVoidSeaTreatment;

        // modHooks holds MonoMod.RuntimeDetour Hook objects rather than generated On event
        // subscriptions. They cannot be removed with -= and are disposed instead. The null check
        // skips this stage when the collection was never set or was already released.
        if (modHooks != null)
        {
            foreach (Hook hook in modHooks)
            {
                // Disposing a Hook undoes its detour, so later calls to the target method no
                // longer reach the handler behind that Hook.
                hook.Dispose();
            }

            // Setting the field to null means a later call cannot dispose the same Hook objects a
            // second time. It also lets the null check above skip this stage until the field is
            // set again.
            modHooks = null;
        }
        // Only the IL removals sit inside this try. An exception thrown by an On removal or a Hook
        // disposal above this point reaches the caller, with hooksApplied already false.
        try
        {
            // Removing an IL manipulator makes MonoMod rebuild the method body without that
            // manipulator's edits. As with the On events, the method passed must be the one that
            // was added for the delegate to match.
            IL.LizardTongue.LashOut -= LizardStuff.ILLizardTongueLashOut;
            IL.LizardTongue.Update -= LizardStuff.ILLizardTongueUpdate;
            // This is the IL half of the AirBreatherCreature.Update pair; the On half was removed
            // above. Both halves must be gone for the method to run as the game defines it.
            IL.AirBreatherCreature.Update -= CreatureStuff.ILAirBreatherUpdate;
            IL.RegionGate.PlayersStandingStill -= GeneralStuff.RegionGatePlayersStandingStill;
            IL.MoreSlugcats.StowawayBug.Update -= CreatureStuff.ILStowAwayUpdate;
            IL.ShortcutHandler.Update -= GeneralStuff.ILShortcutHandlerUpdate;
            // The stray space after "GeneralStuff." is legal C# and names the same member. If any
            // removal in this block throws, the lines after it are skipped, because all nine share
            // one try.
            IL.ShortcutHandler.FlyingCreatureArrivedInRealizedRoom -= GeneralStuff. ILFlyingCreatureArrivedInRealizedRoom;
            IL.ScavengersWorldAI.Update -= GeneralStuff.ILScavengersWorldAIUpdate;
            // This is the IL counterpart to the On.SaveState.BringUpToDate removal above. Once
            // both are removed, BringUpToDate no longer runs either of this mod's handlers.
            IL.SaveState.BringUpToDate -= GeneralStuff.ILSaveStateBringUpToDate;
        }
        catch (SystemException ex)
        {
            // The exception is logged through the logger and not rethrown, so the caller
            // treats the unload as finished.
            logger.LogError(ex);
        }
    }
    #endregion UN-HOOKS!
}
