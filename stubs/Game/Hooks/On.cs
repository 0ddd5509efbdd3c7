// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MoreSlugcats;
using MonoMod.RuntimeDetour.HookGen;
namespace On
{
    public static partial class RainWorldGame
    {
        public delegate void orig_GameOver(global::RainWorldGame self, global::Creature.Grasp dependentOnGrasp);
        public delegate void hook_GameOver(orig_GameOver orig, global::RainWorldGame self, global::Creature.Grasp dependentOnGrasp);
        public static event hook_GameOver GameOver
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorldGame), "GameOver", typeof(orig_GameOver), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorldGame), "GameOver", typeof(orig_GameOver), false), value);
        }
        public delegate void orig_ctor(global::RainWorldGame self, ProcessManager manager);
        public delegate void hook_ctor(orig_ctor orig, global::RainWorldGame self, ProcessManager manager);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorldGame), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorldGame), "ctor", typeof(orig_ctor), false), value);
        }
        public delegate void orig_Update(global::RainWorldGame self);
        public delegate void hook_Update(orig_Update orig, global::RainWorldGame self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorldGame), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorldGame), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Win(global::RainWorldGame self, bool malnourished, bool fromWarpPoint);
        public delegate void hook_Win(orig_Win orig, global::RainWorldGame self, bool malnourished, bool fromWarpPoint);
        public static event hook_Win Win
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorldGame), "Win", typeof(orig_Win), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorldGame), "Win", typeof(orig_Win), false), value);
        }
    }
}
namespace On
{
    public static partial class Player
    {
        public delegate void orig_Die(global::Player self);
        public delegate void hook_Die(orig_Die orig, global::Player self);
        public static event hook_Die Die
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Die", typeof(orig_Die), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Die", typeof(orig_Die), false), value);
        }
        public delegate void orig_Destroy(global::Player self);
        public delegate void hook_Destroy(orig_Destroy orig, global::Player self);
        public static event hook_Destroy Destroy
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Destroy", typeof(orig_Destroy), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Destroy", typeof(orig_Destroy), false), value);
        }
        public delegate void orig_PermaDie(global::Player self);
        public delegate void hook_PermaDie(orig_PermaDie orig, global::Player self);
        public static event hook_PermaDie PermaDie
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "PermaDie", typeof(orig_PermaDie), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "PermaDie", typeof(orig_PermaDie), false), value);
        }
        public delegate void orig_Update(global::Player self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Player self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_SlugcatGrab(global::Player self, global::PhysicalObject obj, int graspUsed);
        public delegate void hook_SlugcatGrab(orig_SlugcatGrab orig, global::Player self, global::PhysicalObject obj, int graspUsed);
        public static event hook_SlugcatGrab SlugcatGrab
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "SlugcatGrab", typeof(orig_SlugcatGrab), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "SlugcatGrab", typeof(orig_SlugcatGrab), false), value);
        }
        public delegate bool orig_AllowGrabbingBatflys(global::Player self);
        public delegate bool hook_AllowGrabbingBatflys(orig_AllowGrabbingBatflys orig, global::Player self);
        public static event hook_AllowGrabbingBatflys AllowGrabbingBatflys
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "AllowGrabbingBatflys", typeof(orig_AllowGrabbingBatflys), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "AllowGrabbingBatflys", typeof(orig_AllowGrabbingBatflys), false), value);
        }
        public delegate void orig_Grabbed(global::Player self, global::Creature.Grasp grasp);
        public delegate void hook_Grabbed(orig_Grabbed orig, global::Player self, global::Creature.Grasp grasp);
        public static event hook_Grabbed Grabbed
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Grabbed", typeof(orig_Grabbed), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Grabbed", typeof(orig_Grabbed), false), value);
        }
        public delegate global::Player.ObjectGrabability orig_Grabability(global::Player self, global::PhysicalObject obj);
        public delegate global::Player.ObjectGrabability hook_Grabability(orig_Grabability orig, global::Player self, global::PhysicalObject obj);
        public static event hook_Grabability Grabability
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Grabability", typeof(orig_Grabability), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Grabability", typeof(orig_Grabability), false), value);
        }
        public delegate void orig_EatMeatUpdate(global::Player self, int graspIndex);
        public delegate void hook_EatMeatUpdate(orig_EatMeatUpdate orig, global::Player self, int graspIndex);
        public static event hook_EatMeatUpdate EatMeatUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "EatMeatUpdate", typeof(orig_EatMeatUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "EatMeatUpdate", typeof(orig_EatMeatUpdate), false), value);
        }
        public delegate void orig_ObjectEaten(global::Player self, IPlayerEdible edible);
        public delegate void hook_ObjectEaten(orig_ObjectEaten orig, global::Player self, IPlayerEdible edible);
        public static event hook_ObjectEaten ObjectEaten
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "ObjectEaten", typeof(orig_ObjectEaten), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "ObjectEaten", typeof(orig_ObjectEaten), false), value);
        }
        public delegate float orig_DeathByBiteMultiplier(global::Player self);
        public delegate float hook_DeathByBiteMultiplier(orig_DeathByBiteMultiplier orig, global::Player self);
        public static event hook_DeathByBiteMultiplier DeathByBiteMultiplier
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "DeathByBiteMultiplier", typeof(orig_DeathByBiteMultiplier), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "DeathByBiteMultiplier", typeof(orig_DeathByBiteMultiplier), false), value);
        }
        public delegate int orig_FoodInRoom_bool(global::Player self, bool eatAndDestroy);
        public delegate int hook_FoodInRoom_bool(orig_FoodInRoom_bool orig, global::Player self, bool eatAndDestroy);
        public static event hook_FoodInRoom_bool FoodInRoom_bool
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "FoodInRoom", typeof(orig_FoodInRoom_bool), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "FoodInRoom", typeof(orig_FoodInRoom_bool), false), value);
        }
        public delegate int orig_FoodInRoom_Room_bool(global::Player self, global::Room checkRoom, bool eatAndDestroy);
        public delegate int hook_FoodInRoom_Room_bool(orig_FoodInRoom_Room_bool orig, global::Player self, global::Room checkRoom, bool eatAndDestroy);
        public static event hook_FoodInRoom_Room_bool FoodInRoom_Room_bool
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "FoodInRoom", typeof(orig_FoodInRoom_Room_bool), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "FoodInRoom", typeof(orig_FoodInRoom_Room_bool), false), value);
        }
        public delegate void orig_ThrowToGetFree(global::Player self, bool eu);
        public delegate void hook_ThrowToGetFree(orig_ThrowToGetFree orig, global::Player self, bool eu);
        public static event hook_ThrowToGetFree ThrowToGetFree
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "ThrowToGetFree", typeof(orig_ThrowToGetFree), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "ThrowToGetFree", typeof(orig_ThrowToGetFree), false), value);
        }
        public delegate bool orig_IsCreatureLegalToHoldWithoutStun(global::Player self, global::Creature grabCheck);
        public delegate bool hook_IsCreatureLegalToHoldWithoutStun(orig_IsCreatureLegalToHoldWithoutStun orig, global::Player self, global::Creature grabCheck);
        public static event hook_IsCreatureLegalToHoldWithoutStun IsCreatureLegalToHoldWithoutStun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "IsCreatureLegalToHoldWithoutStun", typeof(orig_IsCreatureLegalToHoldWithoutStun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "IsCreatureLegalToHoldWithoutStun", typeof(orig_IsCreatureLegalToHoldWithoutStun), false), value);
        }
        public delegate bool orig_IsCreatureImmuneToPlayerGrabStun(global::Player self, global::Creature grabCheck);
        public delegate bool hook_IsCreatureImmuneToPlayerGrabStun(orig_IsCreatureImmuneToPlayerGrabStun orig, global::Player self, global::Creature grabCheck);
        public static event hook_IsCreatureImmuneToPlayerGrabStun IsCreatureImmuneToPlayerGrabStun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "IsCreatureImmuneToPlayerGrabStun", typeof(orig_IsCreatureImmuneToPlayerGrabStun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "IsCreatureImmuneToPlayerGrabStun", typeof(orig_IsCreatureImmuneToPlayerGrabStun), false), value);
        }
        public delegate void orig_GrabUpdate(global::Player self, bool eu);
        public delegate void hook_GrabUpdate(orig_GrabUpdate orig, global::Player self, bool eu);
        public static event hook_GrabUpdate GrabUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "GrabUpdate", typeof(orig_GrabUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "GrabUpdate", typeof(orig_GrabUpdate), false), value);
        }
        public delegate bool orig_CanMaulCreature(global::Player self, global::Creature crit);
        public delegate bool hook_CanMaulCreature(orig_CanMaulCreature orig, global::Player self, global::Creature crit);
        public static event hook_CanMaulCreature CanMaulCreature
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "CanMaulCreature", typeof(orig_CanMaulCreature), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "CanMaulCreature", typeof(orig_CanMaulCreature), false), value);
        }
        public delegate void orig_Stun(global::Player self, int st);
        public delegate void hook_Stun(orig_Stun orig, global::Player self, int st);
        public static event hook_Stun Stun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Player), "Stun", typeof(orig_Stun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Player), "Stun", typeof(orig_Stun), false), value);
        }
    }
}
namespace On
{
    public static partial class PlayerGraphics
    {
        public delegate void orig_InitiateSprites(global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam);
        public delegate void hook_InitiateSprites(orig_InitiateSprites orig, global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam);
        public static event hook_InitiateSprites InitiateSprites
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PlayerGraphics), "InitiateSprites", typeof(orig_InitiateSprites), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PlayerGraphics), "InitiateSprites", typeof(orig_InitiateSprites), false), value);
        }
        public delegate void orig_DrawSprites(global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, Vector2 camPos);
        public static event hook_DrawSprites DrawSprites
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PlayerGraphics), "DrawSprites", typeof(orig_DrawSprites), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PlayerGraphics), "DrawSprites", typeof(orig_DrawSprites), false), value);
        }
        public delegate void orig_AddToContainer(global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, FContainer newContatiner);
        public delegate void hook_AddToContainer(orig_AddToContainer orig, global::PlayerGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, FContainer newContatiner);
        public static event hook_AddToContainer AddToContainer
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PlayerGraphics), "AddToContainer", typeof(orig_AddToContainer), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PlayerGraphics), "AddToContainer", typeof(orig_AddToContainer), false), value);
        }
    }
}
namespace On
{
    public static partial class SaveState
    {
        public delegate void orig_LoadGame(global::SaveState self, string str, global::RainWorldGame game);
        public delegate void hook_LoadGame(orig_LoadGame orig, global::SaveState self, string str, global::RainWorldGame game);
        public static event hook_LoadGame LoadGame
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SaveState), "LoadGame", typeof(orig_LoadGame), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SaveState), "LoadGame", typeof(orig_LoadGame), false), value);
        }
        public delegate void orig_AddCreatureToRespawn(global::SaveState self, global::AbstractCreature critter);
        public delegate void hook_AddCreatureToRespawn(orig_AddCreatureToRespawn orig, global::SaveState self, global::AbstractCreature critter);
        public static event hook_AddCreatureToRespawn AddCreatureToRespawn
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SaveState), "AddCreatureToRespawn", typeof(orig_AddCreatureToRespawn), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SaveState), "AddCreatureToRespawn", typeof(orig_AddCreatureToRespawn), false), value);
        }
        public delegate string orig_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate(global::AbstractCreature critter, WorldCoordinate pos);
        public delegate string hook_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate(orig_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate orig, global::AbstractCreature critter, WorldCoordinate pos);
        public static event hook_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SaveState), "AbstractCreatureToStringStoryWorld", typeof(orig_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SaveState), "AbstractCreatureToStringStoryWorld", typeof(orig_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate), true), value);
        }
        public delegate void orig_RainCycleTick(global::SaveState self, global::RainWorldGame game, bool depleteSwarmRoom);
        public delegate void hook_RainCycleTick(orig_RainCycleTick orig, global::SaveState self, global::RainWorldGame game, bool depleteSwarmRoom);
        public static event hook_RainCycleTick RainCycleTick
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SaveState), "RainCycleTick", typeof(orig_RainCycleTick), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SaveState), "RainCycleTick", typeof(orig_RainCycleTick), false), value);
        }
        public delegate void orig_BringUpToDate(global::SaveState self, global::RainWorldGame game);
        public delegate void hook_BringUpToDate(orig_BringUpToDate orig, global::SaveState self, global::RainWorldGame game);
        public static event hook_BringUpToDate BringUpToDate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SaveState), "BringUpToDate", typeof(orig_BringUpToDate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SaveState), "BringUpToDate", typeof(orig_BringUpToDate), false), value);
        }
    }
}
namespace On
{
    public static partial class AbstractCreature
    {
        public delegate void orig_DropCarriedObject(global::AbstractCreature self, int graspIndex);
        public delegate void hook_DropCarriedObject(orig_DropCarriedObject orig, global::AbstractCreature self, int graspIndex);
        public static event hook_DropCarriedObject DropCarriedObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "DropCarriedObject", typeof(orig_DropCarriedObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "DropCarriedObject", typeof(orig_DropCarriedObject), false), value);
        }
        public delegate void orig_ctor(global::AbstractCreature self, global::World world, CreatureTemplate creatureTemplate, global::Creature realizedCreature, WorldCoordinate pos, EntityID ID);
        public delegate void hook_ctor(orig_ctor orig, global::AbstractCreature self, global::World world, CreatureTemplate creatureTemplate, global::Creature realizedCreature, WorldCoordinate pos, EntityID ID);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "ctor", typeof(orig_ctor), false), value);
        }
        public delegate void orig_IsEnteringDen(global::AbstractCreature self, WorldCoordinate den);
        public delegate void hook_IsEnteringDen(orig_IsEnteringDen orig, global::AbstractCreature self, WorldCoordinate den);
        public static event hook_IsEnteringDen IsEnteringDen
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "IsEnteringDen", typeof(orig_IsEnteringDen), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "IsEnteringDen", typeof(orig_IsEnteringDen), false), value);
        }
        public delegate void orig_IsExitingDen(global::AbstractCreature self);
        public delegate void hook_IsExitingDen(orig_IsExitingDen orig, global::AbstractCreature self);
        public static event hook_IsExitingDen IsExitingDen
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "IsExitingDen", typeof(orig_IsExitingDen), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "IsExitingDen", typeof(orig_IsExitingDen), false), value);
        }
        public delegate void orig_Move(global::AbstractCreature self, WorldCoordinate newCoord);
        public delegate void hook_Move(orig_Move orig, global::AbstractCreature self, WorldCoordinate newCoord);
        public static event hook_Move Move
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "Move", typeof(orig_Move), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "Move", typeof(orig_Move), false), value);
        }
        public delegate bool orig_WantToStayInDenUntilEndOfCycle(global::AbstractCreature self);
        public delegate bool hook_WantToStayInDenUntilEndOfCycle(orig_WantToStayInDenUntilEndOfCycle orig, global::AbstractCreature self);
        public static event hook_WantToStayInDenUntilEndOfCycle WantToStayInDenUntilEndOfCycle
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "WantToStayInDenUntilEndOfCycle", typeof(orig_WantToStayInDenUntilEndOfCycle), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "WantToStayInDenUntilEndOfCycle", typeof(orig_WantToStayInDenUntilEndOfCycle), false), value);
        }
        public delegate void orig_Update(global::AbstractCreature self, int time);
        public delegate void hook_Update(orig_Update orig, global::AbstractCreature self, int time);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "Update", typeof(orig_Update), false), value);
        }
        public delegate bool orig_DrainWorldDenFlooded(global::AbstractCreature self);
        public delegate bool hook_DrainWorldDenFlooded(orig_DrainWorldDenFlooded orig, global::AbstractCreature self);
        public static event hook_DrainWorldDenFlooded DrainWorldDenFlooded
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "DrainWorldDenFlooded", typeof(orig_DrainWorldDenFlooded), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "DrainWorldDenFlooded", typeof(orig_DrainWorldDenFlooded), false), value);
        }
        public delegate void orig_InDenUpdate(global::AbstractCreature self, int time);
        public delegate void hook_InDenUpdate(orig_InDenUpdate orig, global::AbstractCreature self, int time);
        public static event hook_InDenUpdate InDenUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "InDenUpdate", typeof(orig_InDenUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "InDenUpdate", typeof(orig_InDenUpdate), false), value);
        }
        public delegate void orig_OpportunityToEnterDen(global::AbstractCreature self, WorldCoordinate den);
        public delegate void hook_OpportunityToEnterDen(orig_OpportunityToEnterDen orig, global::AbstractCreature self, WorldCoordinate den);
        public static event hook_OpportunityToEnterDen OpportunityToEnterDen
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "OpportunityToEnterDen", typeof(orig_OpportunityToEnterDen), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "OpportunityToEnterDen", typeof(orig_OpportunityToEnterDen), false), value);
        }
        public delegate void orig_Abstractize(global::AbstractCreature self, WorldCoordinate coord);
        public delegate void hook_Abstractize(orig_Abstractize orig, global::AbstractCreature self, WorldCoordinate coord);
        public static event hook_Abstractize Abstractize
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "Abstractize", typeof(orig_Abstractize), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "Abstractize", typeof(orig_Abstractize), false), value);
        }
        public delegate bool orig_FollowedByCamera(global::AbstractCreature self, int cameraNumber);
        public delegate bool hook_FollowedByCamera(orig_FollowedByCamera orig, global::AbstractCreature self, int cameraNumber);
        public static event hook_FollowedByCamera FollowedByCamera
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractCreature), "FollowedByCamera", typeof(orig_FollowedByCamera), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractCreature), "FollowedByCamera", typeof(orig_FollowedByCamera), false), value);
        }
    }
}
namespace On
{
    public static partial class AbstractRoom
    {
        public delegate void orig_Update(global::AbstractRoom self, int timePassed);
        public delegate void hook_Update(orig_Update orig, global::AbstractRoom self, int timePassed);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractRoom), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractRoom), "Update", typeof(orig_Update), false), value);
        }
        public delegate int orig_ExitIndex(global::AbstractRoom self, int targetRoom);
        public delegate int hook_ExitIndex(orig_ExitIndex orig, global::AbstractRoom self, int targetRoom);
        public static event hook_ExitIndex ExitIndex
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractRoom), "ExitIndex", typeof(orig_ExitIndex), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractRoom), "ExitIndex", typeof(orig_ExitIndex), false), value);
        }
        public delegate void orig_MoveEntityToDen(global::AbstractRoom self, AbstractWorldEntity ent);
        public delegate void hook_MoveEntityToDen(orig_MoveEntityToDen orig, global::AbstractRoom self, AbstractWorldEntity ent);
        public static event hook_MoveEntityToDen MoveEntityToDen
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractRoom), "MoveEntityToDen", typeof(orig_MoveEntityToDen), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractRoom), "MoveEntityToDen", typeof(orig_MoveEntityToDen), false), value);
        }
        public delegate void orig_Abstractize(global::AbstractRoom self);
        public delegate void hook_Abstractize(orig_Abstractize orig, global::AbstractRoom self);
        public static event hook_Abstractize Abstractize
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AbstractRoom), "Abstractize", typeof(orig_Abstractize), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AbstractRoom), "Abstractize", typeof(orig_Abstractize), false), value);
        }
    }
}
namespace On
{
    public static partial class Room
    {
        public delegate void orig_AddObject(global::Room self, UpdatableAndDeletable obj);
        public delegate void hook_AddObject(orig_AddObject orig, global::Room self, UpdatableAndDeletable obj);
        public static event hook_AddObject AddObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Room), "AddObject", typeof(orig_AddObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Room), "AddObject", typeof(orig_AddObject), false), value);
        }
        public delegate void orig_Update(global::Room self);
        public delegate void hook_Update(orig_Update orig, global::Room self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Room), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Room), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_ctor(global::Room self, global::RainWorldGame game, global::World world, global::AbstractRoom abstractRoom, bool devUI);
        public delegate void hook_ctor(orig_ctor orig, global::Room self, global::RainWorldGame game, global::World world, global::AbstractRoom abstractRoom, bool devUI);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Room), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Room), "ctor", typeof(orig_ctor), false), value);
        }
        public delegate ChunkSoundEmitter orig_PlaySound_SoundID_BodyChunk_bool_float_float_bool(global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition);
        public delegate ChunkSoundEmitter hook_PlaySound_SoundID_BodyChunk_bool_float_float_bool(orig_PlaySound_SoundID_BodyChunk_bool_float_float_bool orig, global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition);
        public static event hook_PlaySound_SoundID_BodyChunk_bool_float_float_bool PlaySound_SoundID_BodyChunk_bool_float_float_bool
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Room), "PlaySound", typeof(orig_PlaySound_SoundID_BodyChunk_bool_float_float_bool), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Room), "PlaySound", typeof(orig_PlaySound_SoundID_BodyChunk_bool_float_float_bool), false), value);
        }
        public delegate void orig_PlaySound_SoundID_Vector2_float_float(global::Room self, SoundID soundId, Vector2 pos, float vol, float pitch);
        public delegate void hook_PlaySound_SoundID_Vector2_float_float(orig_PlaySound_SoundID_Vector2_float_float orig, global::Room self, SoundID soundId, Vector2 pos, float vol, float pitch);
        public static event hook_PlaySound_SoundID_Vector2_float_float PlaySound_SoundID_Vector2_float_float
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Room), "PlaySound", typeof(orig_PlaySound_SoundID_Vector2_float_float), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Room), "PlaySound", typeof(orig_PlaySound_SoundID_Vector2_float_float), false), value);
        }
    }
}
namespace On
{
    public static partial class Creature
    {
        public delegate void orig_SafariControlInputUpdate(global::Creature self, int playerIndex);
        public delegate void hook_SafariControlInputUpdate(orig_SafariControlInputUpdate orig, global::Creature self, int playerIndex);
        public static event hook_SafariControlInputUpdate SafariControlInputUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "SafariControlInputUpdate", typeof(orig_SafariControlInputUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "SafariControlInputUpdate", typeof(orig_SafariControlInputUpdate), false), value);
        }
        public delegate void orig_Update(global::Creature self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Creature self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Die(global::Creature self);
        public delegate void hook_Die(orig_Die orig, global::Creature self);
        public static event hook_Die Die
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "Die", typeof(orig_Die), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "Die", typeof(orig_Die), false), value);
        }
        public delegate void orig_NewRoom(global::Creature self, global::Room newRoom);
        public delegate void hook_NewRoom(orig_NewRoom orig, global::Creature self, global::Room newRoom);
        public static event hook_NewRoom NewRoom
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "NewRoom", typeof(orig_NewRoom), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "NewRoom", typeof(orig_NewRoom), false), value);
        }
        public delegate void orig_Violence(global::Creature self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public delegate void hook_Violence(orig_Violence orig, global::Creature self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public static event hook_Violence Violence
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "Violence", typeof(orig_Violence), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "Violence", typeof(orig_Violence), false), value);
        }
        public delegate void orig_SpitOutOfShortCut(global::Creature self, IntVector2 pos, global::Room newRoom, bool spitOutAllSticks);
        public delegate void hook_SpitOutOfShortCut(orig_SpitOutOfShortCut orig, global::Creature self, IntVector2 pos, global::Room newRoom, bool spitOutAllSticks);
        public static event hook_SpitOutOfShortCut SpitOutOfShortCut
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "SpitOutOfShortCut", typeof(orig_SpitOutOfShortCut), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "SpitOutOfShortCut", typeof(orig_SpitOutOfShortCut), false), value);
        }
        public delegate void orig_SuckedIntoShortCut(global::Creature self, IntVector2 entrancePos, bool carriedByOther);
        public delegate void hook_SuckedIntoShortCut(orig_SuckedIntoShortCut orig, global::Creature self, IntVector2 entrancePos, bool carriedByOther);
        public static event hook_SuckedIntoShortCut SuckedIntoShortCut
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "SuckedIntoShortCut", typeof(orig_SuckedIntoShortCut), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "SuckedIntoShortCut", typeof(orig_SuckedIntoShortCut), false), value);
        }
        public delegate bool orig_Grab(global::Creature self, global::PhysicalObject obj, int graspUsed, int chunkGrabbed, global::Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying);
        public delegate bool hook_Grab(orig_Grab orig, global::Creature self, global::PhysicalObject obj, int graspUsed, int chunkGrabbed, global::Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying);
        public static event hook_Grab Grab
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "Grab", typeof(orig_Grab), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "Grab", typeof(orig_Grab), false), value);
        }
        public delegate void orig_LoseAllGrasps(global::Creature self);
        public delegate void hook_LoseAllGrasps(orig_LoseAllGrasps orig, global::Creature self);
        public static event hook_LoseAllGrasps LoseAllGrasps
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature), "LoseAllGrasps", typeof(orig_LoseAllGrasps), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature), "LoseAllGrasps", typeof(orig_LoseAllGrasps), false), value);
        }
    }
}
namespace On
{
    public static partial class Creature
    {
        public static partial class Grasp
        {
            public delegate void orig_Release(global::Creature.Grasp self);
            public delegate void hook_Release(orig_Release orig, global::Creature.Grasp self);
            public static event hook_Release Release
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Creature.Grasp), "Release", typeof(orig_Release), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Creature.Grasp), "Release", typeof(orig_Release), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class CreatureLooker
    {
        public delegate void orig_ReevaluateLookObject(global::CreatureLooker self, global::Tracker.CreatureRepresentation favorThisCreature, float bonus);
        public delegate void hook_ReevaluateLookObject(orig_ReevaluateLookObject orig, global::CreatureLooker self, global::Tracker.CreatureRepresentation favorThisCreature, float bonus);
        public static event hook_ReevaluateLookObject ReevaluateLookObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::CreatureLooker), "ReevaluateLookObject", typeof(orig_ReevaluateLookObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::CreatureLooker), "ReevaluateLookObject", typeof(orig_ReevaluateLookObject), false), value);
        }
        public delegate void orig_Update(global::CreatureLooker self);
        public delegate void hook_Update(orig_Update orig, global::CreatureLooker self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::CreatureLooker), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::CreatureLooker), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class CreatureState
    {
        public delegate void orig_LoadFromString(global::CreatureState self, string[] s);
        public delegate void hook_LoadFromString(orig_LoadFromString orig, global::CreatureState self, string[] s);
        public static event hook_LoadFromString LoadFromString
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::CreatureState), "LoadFromString", typeof(orig_LoadFromString), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::CreatureState), "LoadFromString", typeof(orig_LoadFromString), false), value);
        }
    }
}
namespace On
{
    public static partial class Centipede
    {
        public delegate void orig_Shock(global::Centipede self, global::PhysicalObject shockObj);
        public delegate void hook_Shock(orig_Shock orig, global::Centipede self, global::PhysicalObject shockObj);
        public static event hook_Shock Shock
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Centipede), "Shock", typeof(orig_Shock), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Centipede), "Shock", typeof(orig_Shock), false), value);
        }
        public delegate void orig_Act(global::Centipede self);
        public delegate void hook_Act(orig_Act orig, global::Centipede self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Centipede), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Centipede), "Act", typeof(orig_Act), false), value);
        }
        public delegate float orig_GenerateSize(global::AbstractCreature abstrCrit);
        public delegate float hook_GenerateSize(orig_GenerateSize orig, global::AbstractCreature abstrCrit);
        public static event hook_GenerateSize GenerateSize
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Centipede), "GenerateSize", typeof(orig_GenerateSize), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Centipede), "GenerateSize", typeof(orig_GenerateSize), true), value);
        }
        public delegate void orig_UpdateGrasp(global::Centipede self, int g);
        public delegate void hook_UpdateGrasp(orig_UpdateGrasp orig, global::Centipede self, int g);
        public static event hook_UpdateGrasp UpdateGrasp
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Centipede), "UpdateGrasp", typeof(orig_UpdateGrasp), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Centipede), "UpdateGrasp", typeof(orig_UpdateGrasp), false), value);
        }
        public delegate void orig_Stun(global::Centipede self, int st);
        public delegate void hook_Stun(orig_Stun orig, global::Centipede self, int st);
        public static event hook_Stun Stun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Centipede), "Stun", typeof(orig_Stun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Centipede), "Stun", typeof(orig_Stun), false), value);
        }
    }
}
namespace On
{
    public static partial class CentipedeAI
    {
        public delegate bool orig_DoIWantToShockCreature(global::CentipedeAI self, global::AbstractCreature critter);
        public delegate bool hook_DoIWantToShockCreature(orig_DoIWantToShockCreature orig, global::CentipedeAI self, global::AbstractCreature critter);
        public static event hook_DoIWantToShockCreature DoIWantToShockCreature
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::CentipedeAI), "DoIWantToShockCreature", typeof(orig_DoIWantToShockCreature), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::CentipedeAI), "DoIWantToShockCreature", typeof(orig_DoIWantToShockCreature), false), value);
        }
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::CentipedeAI self, RelationshipTracker.DynamicRelationship dRelation);
        public delegate CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::CentipedeAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::CentipedeAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::CentipedeAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
        }
    }
}
namespace On
{
    public static partial class Lizard
    {
        public delegate void orig_ctor(global::Lizard self, global::AbstractCreature abstractCreature, global::World world);
        public delegate void hook_ctor(orig_ctor orig, global::Lizard self, global::AbstractCreature abstractCreature, global::World world);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "ctor", typeof(orig_ctor), false), value);
        }
        public delegate void orig_Violence(global::Lizard self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public delegate void hook_Violence(orig_Violence orig, global::Lizard self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public static event hook_Violence Violence
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "Violence", typeof(orig_Violence), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "Violence", typeof(orig_Violence), false), value);
        }
        public delegate void orig_Bite(global::Lizard self, BodyChunk chunk);
        public delegate void hook_Bite(orig_Bite orig, global::Lizard self, BodyChunk chunk);
        public static event hook_Bite Bite
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "Bite", typeof(orig_Bite), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "Bite", typeof(orig_Bite), false), value);
        }
        public delegate void orig_AttemptBite(global::Lizard self, global::Creature creature);
        public delegate void hook_AttemptBite(orig_AttemptBite orig, global::Lizard self, global::Creature creature);
        public static event hook_AttemptBite AttemptBite
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "AttemptBite", typeof(orig_AttemptBite), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "AttemptBite", typeof(orig_AttemptBite), false), value);
        }
        public delegate float orig_ActAnimation(global::Lizard self);
        public delegate float hook_ActAnimation(orig_ActAnimation orig, global::Lizard self);
        public static event hook_ActAnimation ActAnimation
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "ActAnimation", typeof(orig_ActAnimation), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "ActAnimation", typeof(orig_ActAnimation), false), value);
        }
        public delegate void orig_Update(global::Lizard self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Lizard self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_CarryObject(global::Lizard self, bool eu);
        public delegate void hook_CarryObject(orig_CarryObject orig, global::Lizard self, bool eu);
        public static event hook_CarryObject CarryObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "CarryObject", typeof(orig_CarryObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "CarryObject", typeof(orig_CarryObject), false), value);
        }
        public delegate void orig_Act(global::Lizard self);
        public delegate void hook_Act(orig_Act orig, global::Lizard self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "Act", typeof(orig_Act), false), value);
        }
        public delegate void orig_Stun(global::Lizard self, int st);
        public delegate void hook_Stun(orig_Stun orig, global::Lizard self, int st);
        public static event hook_Stun Stun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "Stun", typeof(orig_Stun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "Stun", typeof(orig_Stun), false), value);
        }
        public delegate float orig_GetFrameSpeed(global::Lizard self, float runSpeed);
        public delegate float hook_GetFrameSpeed(orig_GetFrameSpeed orig, global::Lizard self, float runSpeed);
        public static event hook_GetFrameSpeed GetFrameSpeed
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "GetFrameSpeed", typeof(orig_GetFrameSpeed), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "GetFrameSpeed", typeof(orig_GetFrameSpeed), false), value);
        }
        public delegate void orig_SwimBehavior(global::Lizard self);
        public delegate void hook_SwimBehavior(orig_SwimBehavior orig, global::Lizard self);
        public static event hook_SwimBehavior SwimBehavior
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "SwimBehavior", typeof(orig_SwimBehavior), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "SwimBehavior", typeof(orig_SwimBehavior), false), value);
        }
        public delegate void orig_TerrainImpact(global::Lizard self, int chunk, IntVector2 direction, float speed, bool firstContact);
        public delegate void hook_TerrainImpact(orig_TerrainImpact orig, global::Lizard self, int chunk, IntVector2 direction, float speed, bool firstContact);
        public static event hook_TerrainImpact TerrainImpact
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "TerrainImpact", typeof(orig_TerrainImpact), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "TerrainImpact", typeof(orig_TerrainImpact), false), value);
        }
        public delegate void orig_EnterAnimation(global::Lizard self, global::Lizard.Animation anim, bool forceAnimationChange);
        public delegate void hook_EnterAnimation(orig_EnterAnimation orig, global::Lizard self, global::Lizard.Animation anim, bool forceAnimationChange);
        public static event hook_EnterAnimation EnterAnimation
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard), "EnterAnimation", typeof(orig_EnterAnimation), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard), "EnterAnimation", typeof(orig_EnterAnimation), false), value);
        }
    }
}
namespace On
{
    public static partial class Lizard
    {
        public static partial class MovementAnimation
        {
            public delegate void orig_Update(global::Lizard.MovementAnimation self, float speedFac);
            public delegate void hook_Update(orig_Update orig, global::Lizard.MovementAnimation self, float speedFac);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Lizard.MovementAnimation), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Lizard.MovementAnimation), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class LizardAI
    {
        public delegate float orig_CurrentPlayerAggression(global::LizardAI self, global::AbstractCreature player);
        public delegate float hook_CurrentPlayerAggression(orig_CurrentPlayerAggression orig, global::LizardAI self, global::AbstractCreature player);
        public static event hook_CurrentPlayerAggression CurrentPlayerAggression
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "CurrentPlayerAggression", typeof(orig_CurrentPlayerAggression), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "CurrentPlayerAggression", typeof(orig_CurrentPlayerAggression), false), value);
        }
        public delegate bool orig_DoIWantToBiteThisCreature(global::LizardAI self, global::Tracker.CreatureRepresentation target);
        public delegate bool hook_DoIWantToBiteThisCreature(orig_DoIWantToBiteThisCreature orig, global::LizardAI self, global::Tracker.CreatureRepresentation target);
        public static event hook_DoIWantToBiteThisCreature DoIWantToBiteThisCreature
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "DoIWantToBiteThisCreature", typeof(orig_DoIWantToBiteThisCreature), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "DoIWantToBiteThisCreature", typeof(orig_DoIWantToBiteThisCreature), false), value);
        }
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::LizardAI self, RelationshipTracker.DynamicRelationship dRelation);
        public delegate CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::LizardAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
        }
        public delegate void orig_AggressiveBehavior(global::LizardAI self, global::Tracker.CreatureRepresentation target, float tongueChance);
        public delegate void hook_AggressiveBehavior(orig_AggressiveBehavior orig, global::LizardAI self, global::Tracker.CreatureRepresentation target, float tongueChance);
        public static event hook_AggressiveBehavior AggressiveBehavior
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "AggressiveBehavior", typeof(orig_AggressiveBehavior), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "AggressiveBehavior", typeof(orig_AggressiveBehavior), false), value);
        }
        public delegate void orig_SocialEvent(global::LizardAI self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCrit, global::Creature objectCrit, global::PhysicalObject involvedItem);
        public delegate void hook_SocialEvent(orig_SocialEvent orig, global::LizardAI self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCrit, global::Creature objectCrit, global::PhysicalObject involvedItem);
        public static event hook_SocialEvent SocialEvent
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "SocialEvent", typeof(orig_SocialEvent), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "SocialEvent", typeof(orig_SocialEvent), false), value);
        }
        public delegate bool orig_DoIWantToHoldThisWithMyTongue(global::LizardAI self, BodyChunk chunk);
        public delegate bool hook_DoIWantToHoldThisWithMyTongue(orig_DoIWantToHoldThisWithMyTongue orig, global::LizardAI self, BodyChunk chunk);
        public static event hook_DoIWantToHoldThisWithMyTongue DoIWantToHoldThisWithMyTongue
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardAI), "DoIWantToHoldThisWithMyTongue", typeof(orig_DoIWantToHoldThisWithMyTongue), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardAI), "DoIWantToHoldThisWithMyTongue", typeof(orig_DoIWantToHoldThisWithMyTongue), false), value);
        }
    }
}
namespace On
{
    public static partial class ArtificialIntelligence
    {
        public delegate float orig_CurrentPlayerAggression(global::ArtificialIntelligence self, global::AbstractCreature player);
        public delegate float hook_CurrentPlayerAggression(orig_CurrentPlayerAggression orig, global::ArtificialIntelligence self, global::AbstractCreature player);
        public static event hook_CurrentPlayerAggression CurrentPlayerAggression
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ArtificialIntelligence), "CurrentPlayerAggression", typeof(orig_CurrentPlayerAggression), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ArtificialIntelligence), "CurrentPlayerAggression", typeof(orig_CurrentPlayerAggression), false), value);
        }
        public delegate void orig_Update(global::ArtificialIntelligence self);
        public delegate void hook_Update(orig_Update orig, global::ArtificialIntelligence self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ArtificialIntelligence), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ArtificialIntelligence), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class LizardJumpModule
    {
        public delegate void orig_Update(global::LizardJumpModule self);
        public delegate void hook_Update(orig_Update orig, global::LizardJumpModule self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardJumpModule), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardJumpModule), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_InitiateJump(global::LizardJumpModule self, global::LizardJumpModule.JumpFinder jump, bool chainJump);
        public delegate void hook_InitiateJump(orig_InitiateJump orig, global::LizardJumpModule self, global::LizardJumpModule.JumpFinder jump, bool chainJump);
        public static event hook_InitiateJump InitiateJump
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardJumpModule), "InitiateJump", typeof(orig_InitiateJump), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardJumpModule), "InitiateJump", typeof(orig_InitiateJump), false), value);
        }
        public delegate void orig_Jump(global::LizardJumpModule self);
        public delegate void hook_Jump(orig_Jump orig, global::LizardJumpModule self);
        public static event hook_Jump Jump
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardJumpModule), "Jump", typeof(orig_Jump), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardJumpModule), "Jump", typeof(orig_Jump), false), value);
        }
        public delegate void orig_JumpingUpdate(global::LizardJumpModule self);
        public delegate void hook_JumpingUpdate(orig_JumpingUpdate orig, global::LizardJumpModule self);
        public static event hook_JumpingUpdate JumpingUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardJumpModule), "JumpingUpdate", typeof(orig_JumpingUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardJumpModule), "JumpingUpdate", typeof(orig_JumpingUpdate), false), value);
        }
    }
}
namespace On
{
    public static partial class LizardGraphics
    {
        public delegate void orig_Update(global::LizardGraphics self);
        public delegate void hook_Update(orig_Update orig, global::LizardGraphics self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardGraphics), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardGraphics), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class Vulture
    {
        public delegate void orig_Violence(global::Vulture self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public delegate void hook_Violence(orig_Violence orig, global::Vulture self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public static event hook_Violence Violence
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Violence", typeof(orig_Violence), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Violence", typeof(orig_Violence), false), value);
        }
        public delegate void orig_Collide(global::Vulture self, global::PhysicalObject otherObject, int myChunk, int otherChunk);
        public delegate void hook_Collide(orig_Collide orig, global::Vulture self, global::PhysicalObject otherObject, int myChunk, int otherChunk);
        public static event hook_Collide Collide
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Collide", typeof(orig_Collide), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Collide", typeof(orig_Collide), false), value);
        }
        public delegate void orig_AccessSkyGate(global::Vulture self, WorldCoordinate start, WorldCoordinate dest);
        public delegate void hook_AccessSkyGate(orig_AccessSkyGate orig, global::Vulture self, WorldCoordinate start, WorldCoordinate dest);
        public static event hook_AccessSkyGate AccessSkyGate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "AccessSkyGate", typeof(orig_AccessSkyGate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "AccessSkyGate", typeof(orig_AccessSkyGate), false), value);
        }
        public delegate void orig_Act(global::Vulture self, bool eu);
        public delegate void hook_Act(orig_Act orig, global::Vulture self, bool eu);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Act", typeof(orig_Act), false), value);
        }
        public delegate void orig_Update(global::Vulture self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Vulture self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_UpdateNeck(global::Vulture self);
        public delegate void hook_UpdateNeck(orig_UpdateNeck orig, global::Vulture self);
        public static event hook_UpdateNeck UpdateNeck
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "UpdateNeck", typeof(orig_UpdateNeck), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "UpdateNeck", typeof(orig_UpdateNeck), false), value);
        }
        public delegate void orig_Carry(global::Vulture self);
        public delegate void hook_Carry(orig_Carry orig, global::Vulture self);
        public static event hook_Carry Carry
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Carry", typeof(orig_Carry), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Carry", typeof(orig_Carry), false), value);
        }
        public delegate void orig_Stun(global::Vulture self, int st);
        public delegate void hook_Stun(orig_Stun orig, global::Vulture self, int st);
        public static event hook_Stun Stun
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "Stun", typeof(orig_Stun), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "Stun", typeof(orig_Stun), false), value);
        }
        public delegate void orig_DropMask(global::Vulture self, Vector2 violenceDir);
        public delegate void hook_DropMask(orig_DropMask orig, global::Vulture self, Vector2 violenceDir);
        public static event hook_DropMask DropMask
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "DropMask", typeof(orig_DropMask), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "DropMask", typeof(orig_DropMask), false), value);
        }
        public delegate void orig_JawSlamShut(global::Vulture self);
        public delegate void hook_JawSlamShut(orig_JawSlamShut orig, global::Vulture self);
        public static event hook_JawSlamShut JawSlamShut
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "JawSlamShut", typeof(orig_JawSlamShut), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "JawSlamShut", typeof(orig_JawSlamShut), false), value);
        }
        public delegate void orig_FireLaser(global::Vulture self);
        public delegate void hook_FireLaser(orig_FireLaser orig, global::Vulture self);
        public static event hook_FireLaser FireLaser
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture), "FireLaser", typeof(orig_FireLaser), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture), "FireLaser", typeof(orig_FireLaser), false), value);
        }
    }
}
namespace On
{
    public static partial class VultureTentacle
    {
        public delegate void orig_Update(global::VultureTentacle self);
        public delegate void hook_Update(orig_Update orig, global::VultureTentacle self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureTentacle), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureTentacle), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_FindGrabPos(global::VultureTentacle self, ref List<IntVector2>? path);
        public delegate void hook_FindGrabPos(orig_FindGrabPos orig, global::VultureTentacle self, ref List<IntVector2>? path);
        public static event hook_FindGrabPos FindGrabPos
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureTentacle), "FindGrabPos", typeof(orig_FindGrabPos), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureTentacle), "FindGrabPos", typeof(orig_FindGrabPos), false), value);
        }
    }
}
namespace On
{
    public static partial class KingTusks
    {
        public delegate void orig_Update(global::KingTusks self);
        public delegate void hook_Update(orig_Update orig, global::KingTusks self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::KingTusks), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::KingTusks), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_TryToShoot(global::KingTusks self);
        public delegate void hook_TryToShoot(orig_TryToShoot orig, global::KingTusks self);
        public static event hook_TryToShoot TryToShoot
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::KingTusks), "TryToShoot", typeof(orig_TryToShoot), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::KingTusks), "TryToShoot", typeof(orig_TryToShoot), false), value);
        }
    }
}
namespace On
{
    public static partial class KingTusks
    {
        public static partial class Tusk
        {
            public delegate void orig_Update(global::KingTusks.Tusk self);
            public delegate void hook_Update(orig_Update orig, global::KingTusks.Tusk self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::KingTusks.Tusk), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::KingTusks.Tusk), "Update", typeof(orig_Update), false), value);
            }
            public delegate void orig_ShootUpdate(global::KingTusks.Tusk self, float speed);
            public delegate void hook_ShootUpdate(orig_ShootUpdate orig, global::KingTusks.Tusk self, float speed);
            public static event hook_ShootUpdate ShootUpdate
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::KingTusks.Tusk), "ShootUpdate", typeof(orig_ShootUpdate), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::KingTusks.Tusk), "ShootUpdate", typeof(orig_ShootUpdate), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class VultureAI
    {
        public delegate bool orig_OnlyHurtDontGrab(global::VultureAI self, global::PhysicalObject testObj);
        public delegate bool hook_OnlyHurtDontGrab(orig_OnlyHurtDontGrab orig, global::VultureAI self, global::PhysicalObject testObj);
        public static event hook_OnlyHurtDontGrab OnlyHurtDontGrab
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureAI), "OnlyHurtDontGrab", typeof(orig_OnlyHurtDontGrab), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureAI), "OnlyHurtDontGrab", typeof(orig_OnlyHurtDontGrab), false), value);
        }
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::VultureAI self, RelationshipTracker.DynamicRelationship dRelation);
        public delegate CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::VultureAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
        }
        public delegate AIModule orig_IUseARelationshipTracker_ModuleToTrackRelationship(global::VultureAI self, CreatureTemplate.Relationship relationship);
        public delegate AIModule hook_IUseARelationshipTracker_ModuleToTrackRelationship(orig_IUseARelationshipTracker_ModuleToTrackRelationship orig, global::VultureAI self, CreatureTemplate.Relationship relationship);
        public static event hook_IUseARelationshipTracker_ModuleToTrackRelationship IUseARelationshipTracker_ModuleToTrackRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureAI), "ModuleToTrackRelationship", typeof(orig_IUseARelationshipTracker_ModuleToTrackRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureAI), "ModuleToTrackRelationship", typeof(orig_IUseARelationshipTracker_ModuleToTrackRelationship), false), value);
        }
    }
}
namespace On
{
    public static partial class VultureGraphics
    {
        public delegate void orig_ExitShadowMode(global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, bool changeContainer);
        public delegate void hook_ExitShadowMode(orig_ExitShadowMode orig, global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, bool changeContainer);
        public static event hook_ExitShadowMode ExitShadowMode
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureGraphics), "ExitShadowMode", typeof(orig_ExitShadowMode), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureGraphics), "ExitShadowMode", typeof(orig_ExitShadowMode), false), value);
        }
        public delegate void orig_DrawSprites(global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos);
        public static event hook_DrawSprites DrawSprites
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureGraphics), "DrawSprites", typeof(orig_DrawSprites), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureGraphics), "DrawSprites", typeof(orig_DrawSprites), false), value);
        }
        public delegate void orig_InitiateSprites(global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam);
        public delegate void hook_InitiateSprites(orig_InitiateSprites orig, global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam);
        public static event hook_InitiateSprites InitiateSprites
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureGraphics), "InitiateSprites", typeof(orig_InitiateSprites), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureGraphics), "InitiateSprites", typeof(orig_InitiateSprites), false), value);
        }
        public delegate void orig_ApplyPalette(global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, RoomPalette palette);
        public delegate void hook_ApplyPalette(orig_ApplyPalette orig, global::VultureGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, RoomPalette palette);
        public static event hook_ApplyPalette ApplyPalette
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VultureGraphics), "ApplyPalette", typeof(orig_ApplyPalette), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VultureGraphics), "ApplyPalette", typeof(orig_ApplyPalette), false), value);
        }
    }
}
namespace On
{
    public static partial class Scavenger
    {
        public delegate bool orig_Grab(global::Scavenger self, global::PhysicalObject obj, int graspUsed, int chunkGrabbed, global::Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying);
        public delegate bool hook_Grab(orig_Grab orig, global::Scavenger self, global::PhysicalObject obj, int graspUsed, int chunkGrabbed, global::Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying);
        public static event hook_Grab Grab
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Grab", typeof(orig_Grab), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Grab", typeof(orig_Grab), false), value);
        }
        public delegate void orig_FlyingWeapon(global::Scavenger self, global::Weapon weapon);
        public delegate void hook_FlyingWeapon(orig_FlyingWeapon orig, global::Scavenger self, global::Weapon weapon);
        public static event hook_FlyingWeapon FlyingWeapon
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "FlyingWeapon", typeof(orig_FlyingWeapon), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "FlyingWeapon", typeof(orig_FlyingWeapon), false), value);
        }
        public delegate void orig_LookForItemsToPickUp(global::Scavenger self);
        public delegate void hook_LookForItemsToPickUp(orig_LookForItemsToPickUp orig, global::Scavenger self);
        public static event hook_LookForItemsToPickUp LookForItemsToPickUp
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "LookForItemsToPickUp", typeof(orig_LookForItemsToPickUp), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "LookForItemsToPickUp", typeof(orig_LookForItemsToPickUp), false), value);
        }
        public delegate MovementConnection orig_FollowPath(global::Scavenger self, WorldCoordinate origin, bool actuallyFollowingThisPath);
        public delegate MovementConnection hook_FollowPath(orig_FollowPath orig, global::Scavenger self, WorldCoordinate origin, bool actuallyFollowingThisPath);
        public static event hook_FollowPath FollowPath
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "FollowPath", typeof(orig_FollowPath), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "FollowPath", typeof(orig_FollowPath), false), value);
        }
        public delegate void orig_Throw(global::Scavenger self, Vector2 throwDir);
        public delegate void hook_Throw(orig_Throw orig, global::Scavenger self, Vector2 throwDir);
        public static event hook_Throw Throw
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Throw", typeof(orig_Throw), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Throw", typeof(orig_Throw), false), value);
        }
        public delegate void orig_Update(global::Scavenger self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Scavenger self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_MoveItemBetweenGrasps(global::Scavenger self, global::PhysicalObject obj, int fromGrasp, int toGrasp);
        public delegate void hook_MoveItemBetweenGrasps(orig_MoveItemBetweenGrasps orig, global::Scavenger self, global::PhysicalObject obj, int fromGrasp, int toGrasp);
        public static event hook_MoveItemBetweenGrasps MoveItemBetweenGrasps
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "MoveItemBetweenGrasps", typeof(orig_MoveItemBetweenGrasps), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "MoveItemBetweenGrasps", typeof(orig_MoveItemBetweenGrasps), false), value);
        }
        public delegate void orig_TryThrow_BodyChunk_ViolenceType_Nullable1(global::Scavenger self, BodyChunk aimChunk, global::ScavengerAI.ViolenceType violenceType, Vector2? aimPosition);
        public delegate void hook_TryThrow_BodyChunk_ViolenceType_Nullable1(orig_TryThrow_BodyChunk_ViolenceType_Nullable1 orig, global::Scavenger self, BodyChunk aimChunk, global::ScavengerAI.ViolenceType violenceType, Vector2? aimPosition);
        public static event hook_TryThrow_BodyChunk_ViolenceType_Nullable1 TryThrow_BodyChunk_ViolenceType_Nullable1
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "TryThrow", typeof(orig_TryThrow_BodyChunk_ViolenceType_Nullable1), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "TryThrow", typeof(orig_TryThrow_BodyChunk_ViolenceType_Nullable1), false), value);
        }
        public delegate void orig_GraphicsModuleUpdated(global::Scavenger self, bool actuallyViewed, bool eu);
        public delegate void hook_GraphicsModuleUpdated(orig_GraphicsModuleUpdated orig, global::Scavenger self, bool actuallyViewed, bool eu);
        public static event hook_GraphicsModuleUpdated GraphicsModuleUpdated
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "GraphicsModuleUpdated", typeof(orig_GraphicsModuleUpdated), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "GraphicsModuleUpdated", typeof(orig_GraphicsModuleUpdated), false), value);
        }
        public delegate void orig_Act(global::Scavenger self);
        public delegate void hook_Act(orig_Act orig, global::Scavenger self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Act", typeof(orig_Act), false), value);
        }
        public delegate void orig_JumpLogicUpdate(global::Scavenger self);
        public delegate void hook_JumpLogicUpdate(orig_JumpLogicUpdate orig, global::Scavenger self);
        public static event hook_JumpLogicUpdate JumpLogicUpdate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "JumpLogicUpdate", typeof(orig_JumpLogicUpdate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "JumpLogicUpdate", typeof(orig_JumpLogicUpdate), false), value);
        }
        public delegate void orig_InitiateJump(global::Scavenger self, global::Scavenger.JumpFinder jump, int jumpTime);
        public delegate void hook_InitiateJump(orig_InitiateJump orig, global::Scavenger self, global::Scavenger.JumpFinder jump, int jumpTime);
        public static event hook_InitiateJump InitiateJump
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "InitiateJump", typeof(orig_InitiateJump), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "InitiateJump", typeof(orig_InitiateJump), false), value);
        }
        public delegate void orig_Jump(global::Scavenger self);
        public delegate void hook_Jump(orig_Jump orig, global::Scavenger self);
        public static event hook_Jump Jump
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Jump", typeof(orig_Jump), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Jump", typeof(orig_Jump), false), value);
        }
        public delegate void orig_Violence(global::Scavenger self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public delegate void hook_Violence(orig_Violence orig, global::Scavenger self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, global::PhysicalObject.Appendage.Pos hitAppendage, global::Creature.DamageType type, float damage, float stunBonus);
        public static event hook_Violence Violence
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger), "Violence", typeof(orig_Violence), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger), "Violence", typeof(orig_Violence), false), value);
        }
    }
}
namespace On
{
    public static partial class Scavenger
    {
        public static partial class PrepareToJumpAnimation
        {
            public delegate void orig_Update(global::Scavenger.PrepareToJumpAnimation self);
            public delegate void hook_Update(orig_Update orig, global::Scavenger.PrepareToJumpAnimation self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Scavenger.PrepareToJumpAnimation), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Scavenger.PrepareToJumpAnimation), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class ScavengerAI
    {
        public delegate void orig_ControlledBehavior(global::ScavengerAI self);
        public delegate void hook_ControlledBehavior(orig_ControlledBehavior orig, global::ScavengerAI self);
        public static event hook_ControlledBehavior ControlledBehavior
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengerAI), "ControlledBehavior", typeof(orig_ControlledBehavior), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengerAI), "ControlledBehavior", typeof(orig_ControlledBehavior), false), value);
        }
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::ScavengerAI self, RelationshipTracker.DynamicRelationship dRelation);
        public delegate CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::ScavengerAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengerAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengerAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
        }
        public delegate void orig_Update(global::ScavengerAI self);
        public delegate void hook_Update(orig_Update orig, global::ScavengerAI self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengerAI), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengerAI), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_SocialEvent(global::ScavengerAI self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCrit, global::Creature objectCrit, global::PhysicalObject involvedItem);
        public delegate void hook_SocialEvent(orig_SocialEvent orig, global::ScavengerAI self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCrit, global::Creature objectCrit, global::PhysicalObject involvedItem);
        public static event hook_SocialEvent SocialEvent
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengerAI), "SocialEvent", typeof(orig_SocialEvent), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengerAI), "SocialEvent", typeof(orig_SocialEvent), false), value);
        }
    }
}
namespace On
{
    public static partial class ScavengersWorldAI
    {
        public static partial class WorldFloodFiller
        {
            public delegate bool orig_IsNodeAccessible_int_int(global::ScavengersWorldAI.WorldFloodFiller self, int room, int node);
            public delegate bool hook_IsNodeAccessible_int_int(orig_IsNodeAccessible_int_int orig, global::ScavengersWorldAI.WorldFloodFiller self, int room, int node);
            public static event hook_IsNodeAccessible_int_int IsNodeAccessible_int_int
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengersWorldAI.WorldFloodFiller), "IsNodeAccessible", typeof(orig_IsNodeAccessible_int_int), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengersWorldAI.WorldFloodFiller), "IsNodeAccessible", typeof(orig_IsNodeAccessible_int_int), false), value);
            }
            public delegate bool orig_IsRoomAccessible_int(global::ScavengersWorldAI.WorldFloodFiller self, int room);
            public delegate bool hook_IsRoomAccessible_int(orig_IsRoomAccessible_int orig, global::ScavengersWorldAI.WorldFloodFiller self, int room);
            public static event hook_IsRoomAccessible_int IsRoomAccessible_int
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ScavengersWorldAI.WorldFloodFiller), "IsRoomAccessible", typeof(orig_IsRoomAccessible_int), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ScavengersWorldAI.WorldFloodFiller), "IsRoomAccessible", typeof(orig_IsRoomAccessible_int), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class FliesWorldAI
    {
        public delegate float orig_GetSwarmRoomDistance(global::FliesWorldAI self, WorldCoordinate coord, int swarmRoomIndex);
        public delegate float hook_GetSwarmRoomDistance(orig_GetSwarmRoomDistance orig, global::FliesWorldAI self, WorldCoordinate coord, int swarmRoomIndex);
        public static event hook_GetSwarmRoomDistance GetSwarmRoomDistance
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::FliesWorldAI), "GetSwarmRoomDistance", typeof(orig_GetSwarmRoomDistance), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::FliesWorldAI), "GetSwarmRoomDistance", typeof(orig_GetSwarmRoomDistance), false), value);
        }
    }
}
namespace On.MoreSlugcats
{
    public static partial class StowawayBug
    {
        public delegate void orig_Act(global::MoreSlugcats.StowawayBug self);
        public delegate void hook_Act(orig_Act orig, global::MoreSlugcats.StowawayBug self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Act", typeof(orig_Act), false), value);
        }
        public delegate bool orig_CanBeGrabbed(global::MoreSlugcats.StowawayBug self, global::Creature grabber);
        public delegate bool hook_CanBeGrabbed(orig_CanBeGrabbed orig, global::MoreSlugcats.StowawayBug self, global::Creature grabber);
        public static event hook_CanBeGrabbed CanBeGrabbed
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "CanBeGrabbed", typeof(orig_CanBeGrabbed), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "CanBeGrabbed", typeof(orig_CanBeGrabbed), false), value);
        }
        public delegate void orig_Eat(global::MoreSlugcats.StowawayBug self, bool eu);
        public delegate void hook_Eat(orig_Eat orig, global::MoreSlugcats.StowawayBug self, bool eu);
        public static event hook_Eat Eat
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Eat", typeof(orig_Eat), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.StowawayBug), "Eat", typeof(orig_Eat), false), value);
        }
    }
}
namespace On
{
    public static partial class BigNeedleWorm
    {
        public delegate void orig_Swish(global::BigNeedleWorm self);
        public delegate void hook_Swish(orig_Swish orig, global::BigNeedleWorm self);
        public static event hook_Swish Swish
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::BigNeedleWorm), "Swish", typeof(orig_Swish), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::BigNeedleWorm), "Swish", typeof(orig_Swish), false), value);
        }
    }
}
namespace On
{
    public static partial class BigEel
    {
        public delegate void orig_Swallow(global::BigEel self);
        public delegate void hook_Swallow(orig_Swallow orig, global::BigEel self);
        public static event hook_Swallow Swallow
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::BigEel), "Swallow", typeof(orig_Swallow), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::BigEel), "Swallow", typeof(orig_Swallow), false), value);
        }
        public delegate void orig_JawsSnap(global::BigEel self);
        public delegate void hook_JawsSnap(orig_JawsSnap orig, global::BigEel self);
        public static event hook_JawsSnap JawsSnap
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::BigEel), "JawsSnap", typeof(orig_JawsSnap), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::BigEel), "JawsSnap", typeof(orig_JawsSnap), false), value);
        }
        public delegate void orig_Update(global::BigEel self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::BigEel self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::BigEel), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::BigEel), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class MirosBird
    {
        public delegate void orig_Update(global::MirosBird self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::MirosBird self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MirosBird), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MirosBird), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Act(global::MirosBird self);
        public delegate void hook_Act(orig_Act orig, global::MirosBird self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MirosBird), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MirosBird), "Act", typeof(orig_Act), false), value);
        }
        public delegate void orig_JawSlamShut(global::MirosBird self);
        public delegate void hook_JawSlamShut(orig_JawSlamShut orig, global::MirosBird self);
        public static event hook_JawSlamShut JawSlamShut
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MirosBird), "JawSlamShut", typeof(orig_JawSlamShut), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MirosBird), "JawSlamShut", typeof(orig_JawSlamShut), false), value);
        }
        public delegate void orig_UpdateNeck(global::MirosBird self);
        public delegate void hook_UpdateNeck(orig_UpdateNeck orig, global::MirosBird self);
        public static event hook_UpdateNeck UpdateNeck
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MirosBird), "UpdateNeck", typeof(orig_UpdateNeck), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MirosBird), "UpdateNeck", typeof(orig_UpdateNeck), false), value);
        }
    }
}
namespace On
{
    public static partial class Deer
    {
        public delegate void orig_Update(global::Deer self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Deer self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Deer), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Deer), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Act(global::Deer self, bool eu, float support, float forwardPower);
        public delegate void hook_Act(orig_Act orig, global::Deer self, bool eu, float support, float forwardPower);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Deer), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Deer), "Act", typeof(orig_Act), false), value);
        }
    }
}
namespace On.MoreSlugcats
{
    public static partial class SlugNPCAI
    {
        public delegate void orig_Update(global::MoreSlugcats.SlugNPCAI self);
        public delegate void hook_Update(orig_Update orig, global::MoreSlugcats.SlugNPCAI self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Move(global::MoreSlugcats.SlugNPCAI self);
        public delegate void hook_Move(orig_Move orig, global::MoreSlugcats.SlugNPCAI self);
        public static event hook_Move Move
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Move", typeof(orig_Move), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Move", typeof(orig_Move), false), value);
        }
        public delegate void orig_DecideBehavior(global::MoreSlugcats.SlugNPCAI self);
        public delegate void hook_DecideBehavior(orig_DecideBehavior orig, global::MoreSlugcats.SlugNPCAI self);
        public static event hook_DecideBehavior DecideBehavior
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "DecideBehavior", typeof(orig_DecideBehavior), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "DecideBehavior", typeof(orig_DecideBehavior), false), value);
        }
        public delegate void orig_Communicate(global::MoreSlugcats.SlugNPCAI self, global::Player player);
        public delegate void hook_Communicate(orig_Communicate orig, global::MoreSlugcats.SlugNPCAI self, global::Player player);
        public static event hook_Communicate Communicate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Communicate", typeof(orig_Communicate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "Communicate", typeof(orig_Communicate), false), value);
        }
        public delegate CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::MoreSlugcats.SlugNPCAI self, RelationshipTracker.DynamicRelationship dRelation);
        public delegate CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::MoreSlugcats.SlugNPCAI self, RelationshipTracker.DynamicRelationship dRelation);
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.SlugNPCAI), "UpdateDynamicRelationship", typeof(orig_IUseARelationshipTracker_UpdateDynamicRelationship), false), value);
        }
    }
}
namespace On
{
    public static partial class RoomCamera
    {
        public delegate void orig_ChangeCameraToPlayer(global::RoomCamera self, global::AbstractCreature cameraTarget);
        public delegate void hook_ChangeCameraToPlayer(orig_ChangeCameraToPlayer orig, global::RoomCamera self, global::AbstractCreature cameraTarget);
        public static event hook_ChangeCameraToPlayer ChangeCameraToPlayer
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RoomCamera), "ChangeCameraToPlayer", typeof(orig_ChangeCameraToPlayer), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RoomCamera), "ChangeCameraToPlayer", typeof(orig_ChangeCameraToPlayer), false), value);
        }
        public delegate void orig_ApplyPositionChange(global::RoomCamera self);
        public delegate void hook_ApplyPositionChange(orig_ApplyPositionChange orig, global::RoomCamera self);
        public static event hook_ApplyPositionChange ApplyPositionChange
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RoomCamera), "ApplyPositionChange", typeof(orig_ApplyPositionChange), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RoomCamera), "ApplyPositionChange", typeof(orig_ApplyPositionChange), false), value);
        }
        public delegate void orig_ChangeRoom(global::RoomCamera self, global::Room newRoom, int cameraPosition);
        public delegate void hook_ChangeRoom(orig_ChangeRoom orig, global::RoomCamera self, global::Room newRoom, int cameraPosition);
        public static event hook_ChangeRoom ChangeRoom
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RoomCamera), "ChangeRoom", typeof(orig_ChangeRoom), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RoomCamera), "ChangeRoom", typeof(orig_ChangeRoom), false), value);
        }
    }
}
namespace On.HUD
{
    public static partial class RainMeter
    {
        public delegate void orig_Update(global::HUD.RainMeter self);
        public delegate void hook_Update(orig_Update orig, global::HUD.RainMeter self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.RainMeter), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.RainMeter), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class DaddyLongLegs
    {
        public delegate void orig_Eat(global::DaddyLongLegs self, bool eu);
        public delegate void hook_Eat(orig_Eat orig, global::DaddyLongLegs self, bool eu);
        public static event hook_Eat Eat
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyLongLegs), "Eat", typeof(orig_Eat), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyLongLegs), "Eat", typeof(orig_Eat), false), value);
        }
        public delegate void orig_Act(global::DaddyLongLegs self, int legsGrabbing);
        public delegate void hook_Act(orig_Act orig, global::DaddyLongLegs self, int legsGrabbing);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyLongLegs), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyLongLegs), "Act", typeof(orig_Act), false), value);
        }
    }
}
namespace On
{
    public static partial class Tentacle
    {
        public static partial class TentacleChunk
        {
            public delegate void orig_Update(global::Tentacle.TentacleChunk self);
            public delegate void hook_Update(orig_Update orig, global::Tentacle.TentacleChunk self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Tentacle.TentacleChunk), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Tentacle.TentacleChunk), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class DaddyTentacle
    {
        public delegate void orig_LookForCreaturesToHunt(global::DaddyTentacle self);
        public delegate void hook_LookForCreaturesToHunt(orig_LookForCreaturesToHunt orig, global::DaddyTentacle self);
        public static event hook_LookForCreaturesToHunt LookForCreaturesToHunt
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyTentacle), "LookForCreaturesToHunt", typeof(orig_LookForCreaturesToHunt), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyTentacle), "LookForCreaturesToHunt", typeof(orig_LookForCreaturesToHunt), false), value);
        }
        public delegate void orig_LookForSoundsToExamine(global::DaddyTentacle self);
        public delegate void hook_LookForSoundsToExamine(orig_LookForSoundsToExamine orig, global::DaddyTentacle self);
        public static event hook_LookForSoundsToExamine LookForSoundsToExamine
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyTentacle), "LookForSoundsToExamine", typeof(orig_LookForSoundsToExamine), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyTentacle), "LookForSoundsToExamine", typeof(orig_LookForSoundsToExamine), false), value);
        }
        public delegate void orig_Update(global::DaddyTentacle self);
        public delegate void hook_Update(orig_Update orig, global::DaddyTentacle self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyTentacle), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyTentacle), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_Touch(global::DaddyTentacle self);
        public delegate void hook_Touch(orig_Touch orig, global::DaddyTentacle self);
        public static event hook_Touch Touch
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::DaddyTentacle), "Touch", typeof(orig_Touch), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::DaddyTentacle), "Touch", typeof(orig_Touch), false), value);
        }
    }
}
namespace On
{
    public static partial class GhostCreatureSedater
    {
        public delegate void orig_Update(global::GhostCreatureSedater self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::GhostCreatureSedater self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::GhostCreatureSedater), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::GhostCreatureSedater), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class RegionState
    {
        public delegate void orig_AdaptWorldToRegionState(global::RegionState self);
        public delegate void hook_AdaptWorldToRegionState(orig_AdaptWorldToRegionState orig, global::RegionState self);
        public static event hook_AdaptWorldToRegionState AdaptWorldToRegionState
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RegionState), "AdaptWorldToRegionState", typeof(orig_AdaptWorldToRegionState), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RegionState), "AdaptWorldToRegionState", typeof(orig_AdaptWorldToRegionState), false), value);
        }
        public delegate void orig_AdaptRegionStateToWorld(global::RegionState self, int playerShelter, int activeGate);
        public delegate void hook_AdaptRegionStateToWorld(orig_AdaptRegionStateToWorld orig, global::RegionState self, int playerShelter, int activeGate);
        public static event hook_AdaptRegionStateToWorld AdaptRegionStateToWorld
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RegionState), "AdaptRegionStateToWorld", typeof(orig_AdaptRegionStateToWorld), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RegionState), "AdaptRegionStateToWorld", typeof(orig_AdaptRegionStateToWorld), false), value);
        }
        public delegate string orig_CreatureToStringInDenPos(global::RegionState self, global::AbstractCreature critter, int validSaveShelter, int activeGate);
        public delegate string hook_CreatureToStringInDenPos(orig_CreatureToStringInDenPos orig, global::RegionState self, global::AbstractCreature critter, int validSaveShelter, int activeGate);
        public static event hook_CreatureToStringInDenPos CreatureToStringInDenPos
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RegionState), "CreatureToStringInDenPos", typeof(orig_CreatureToStringInDenPos), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RegionState), "CreatureToStringInDenPos", typeof(orig_CreatureToStringInDenPos), false), value);
        }
    }
}
namespace On
{
    public static partial class RegionGate
    {
        public delegate bool orig_customOEGateRequirements(global::RegionGate self);
        public delegate bool hook_customOEGateRequirements(orig_customOEGateRequirements orig, global::RegionGate self);
        public static event hook_customOEGateRequirements customOEGateRequirements
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RegionGate), "customOEGateRequirements", typeof(orig_customOEGateRequirements), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RegionGate), "customOEGateRequirements", typeof(orig_customOEGateRequirements), false), value);
        }
    }
}
namespace On.HUD
{
    public static partial class HUD
    {
        public delegate void orig_InitSinglePlayerHud(global::HUD.HUD self, global::RoomCamera cam);
        public delegate void hook_InitSinglePlayerHud(orig_InitSinglePlayerHud orig, global::HUD.HUD self, global::RoomCamera cam);
        public static event hook_InitSinglePlayerHud InitSinglePlayerHud
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.HUD), "InitSinglePlayerHud", typeof(orig_InitSinglePlayerHud), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.HUD), "InitSinglePlayerHud", typeof(orig_InitSinglePlayerHud), false), value);
        }
        public delegate void orig_InitMultiplayerHud(global::HUD.HUD self, global::ArenaGameSession session);
        public delegate void hook_InitMultiplayerHud(orig_InitMultiplayerHud orig, global::HUD.HUD self, global::ArenaGameSession session);
        public static event hook_InitMultiplayerHud InitMultiplayerHud
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.HUD), "InitMultiplayerHud", typeof(orig_InitMultiplayerHud), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.HUD), "InitMultiplayerHud", typeof(orig_InitMultiplayerHud), false), value);
        }
    }
}
namespace On
{
    public static partial class World
    {
        public delegate void orig_SpawnGhost(global::World self);
        public delegate void hook_SpawnGhost(orig_SpawnGhost orig, global::World self);
        public static event hook_SpawnGhost SpawnGhost
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::World), "SpawnGhost", typeof(orig_SpawnGhost), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::World), "SpawnGhost", typeof(orig_SpawnGhost), false), value);
        }
    }
}
namespace On
{
    public static partial class SSOracleBehavior
    {
        public static partial class SSSleepoverBehavior
        {
            public delegate void orig_ctor(global::SSOracleBehavior.SSSleepoverBehavior self, global::SSOracleBehavior owner);
            public delegate void hook_ctor(orig_ctor orig, global::SSOracleBehavior.SSSleepoverBehavior self, global::SSOracleBehavior owner);
            public static event hook_ctor ctor
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSSleepoverBehavior), "ctor", typeof(orig_ctor), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSSleepoverBehavior), "ctor", typeof(orig_ctor), false), value);
            }
            public delegate void orig_Update(global::SSOracleBehavior.SSSleepoverBehavior self);
            public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior.SSSleepoverBehavior self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSSleepoverBehavior), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSSleepoverBehavior), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class SSOracleBehavior
    {
        public delegate void orig_UrgeAlong(global::SSOracleBehavior self);
        public delegate void hook_UrgeAlong(orig_UrgeAlong orig, global::SSOracleBehavior self);
        public static event hook_UrgeAlong UrgeAlong
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior), "UrgeAlong", typeof(orig_UrgeAlong), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior), "UrgeAlong", typeof(orig_UrgeAlong), false), value);
        }
        public delegate void orig_Update(global::SSOracleBehavior self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_SeePlayer(global::SSOracleBehavior self);
        public delegate void hook_SeePlayer(orig_SeePlayer orig, global::SSOracleBehavior self);
        public static event hook_SeePlayer SeePlayer
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior), "SeePlayer", typeof(orig_SeePlayer), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior), "SeePlayer", typeof(orig_SeePlayer), false), value);
        }
    }
}
namespace On
{
    public static partial class EggBug
    {
        public delegate void orig_DropEggs(global::EggBug self);
        public delegate void hook_DropEggs(orig_DropEggs orig, global::EggBug self);
        public static event hook_DropEggs DropEggs
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::EggBug), "DropEggs", typeof(orig_DropEggs), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::EggBug), "DropEggs", typeof(orig_DropEggs), false), value);
        }
    }
}
namespace On
{
    public static partial class ShortcutHandler
    {
        public delegate void orig_SuckInCreature(global::ShortcutHandler self, global::Creature creature, global::Room room, ShortcutData shortCut);
        public delegate void hook_SuckInCreature(orig_SuckInCreature orig, global::ShortcutHandler self, global::Creature creature, global::Room room, ShortcutData shortCut);
        public static event hook_SuckInCreature SuckInCreature
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutHandler), "SuckInCreature", typeof(orig_SuckInCreature), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutHandler), "SuckInCreature", typeof(orig_SuckInCreature), false), value);
        }
        public delegate void orig_CreatureTakeFlight(global::ShortcutHandler self, global::Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest);
        public delegate void hook_CreatureTakeFlight(orig_CreatureTakeFlight orig, global::ShortcutHandler self, global::Creature creature, AbstractRoomNode.Type type, WorldCoordinate start, WorldCoordinate dest);
        public static event hook_CreatureTakeFlight CreatureTakeFlight
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutHandler), "CreatureTakeFlight", typeof(orig_CreatureTakeFlight), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutHandler), "CreatureTakeFlight", typeof(orig_CreatureTakeFlight), false), value);
        }
    }
}
namespace On
{
    public static partial class SocialEventRecognizer
    {
        public delegate void orig_SocialEvent(global::SocialEventRecognizer self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCreature, global::Creature objectCreature, global::PhysicalObject involvedItem);
        public delegate void hook_SocialEvent(orig_SocialEvent orig, global::SocialEventRecognizer self, global::SocialEventRecognizer.EventID ID, global::Creature subjectCreature, global::Creature objectCreature, global::PhysicalObject involvedItem);
        public static event hook_SocialEvent SocialEvent
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SocialEventRecognizer), "SocialEvent", typeof(orig_SocialEvent), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SocialEventRecognizer), "SocialEvent", typeof(orig_SocialEvent), false), value);
        }
    }
}
namespace On.Expedition
{
    public static partial class VistaChallenge
    {
        public delegate void orig_Update(global::Expedition.VistaChallenge self);
        public delegate void hook_Update(orig_Update orig, global::Expedition.VistaChallenge self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Expedition.VistaChallenge), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Expedition.VistaChallenge), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class ShortcutGraphics
    {
        public delegate void orig_GenerateSprites(global::ShortcutGraphics self);
        public delegate void hook_GenerateSprites(orig_GenerateSprites orig, global::ShortcutGraphics self);
        public static event hook_GenerateSprites GenerateSprites
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutGraphics), "GenerateSprites", typeof(orig_GenerateSprites), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutGraphics), "GenerateSprites", typeof(orig_GenerateSprites), false), value);
        }
        public delegate void orig_Draw(global::ShortcutGraphics self, float timeStacker, Vector2 camPos);
        public delegate void hook_Draw(orig_Draw orig, global::ShortcutGraphics self, float timeStacker, Vector2 camPos);
        public static event hook_Draw Draw
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutGraphics), "Draw", typeof(orig_Draw), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutGraphics), "Draw", typeof(orig_Draw), false), value);
        }
        public delegate Color orig_ShortCutColor(global::ShortcutGraphics self, global::Creature crit, IntVector2 pos);
        public delegate Color hook_ShortCutColor(orig_ShortCutColor orig, global::ShortcutGraphics self, global::Creature crit, IntVector2 pos);
        public static event hook_ShortCutColor ShortCutColor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutGraphics), "ShortCutColor", typeof(orig_ShortCutColor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutGraphics), "ShortCutColor", typeof(orig_ShortCutColor), false), value);
        }
    }
}
namespace On
{
    public static partial class ShortcutHelper
    {
        public delegate void orig_AddPushOutObject(global::ShortcutHelper self, global::PhysicalObject obj);
        public delegate void hook_AddPushOutObject(orig_AddPushOutObject orig, global::ShortcutHelper self, global::PhysicalObject obj);
        public static event hook_AddPushOutObject AddPushOutObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShortcutHelper), "AddPushOutObject", typeof(orig_AddPushOutObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShortcutHelper), "AddPushOutObject", typeof(orig_AddPushOutObject), false), value);
        }
    }
}
namespace On.HUD
{
    public static partial class SubregionTracker
    {
        public delegate void orig_Update(global::HUD.SubregionTracker self);
        public delegate void hook_Update(orig_Update orig, global::HUD.SubregionTracker self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.SubregionTracker), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.SubregionTracker), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On.HUD
{
    public static partial class FoodMeter
    {
        public static partial class MeterCircle
        {
            public delegate void orig_Update(global::HUD.FoodMeter.MeterCircle self);
            public delegate void hook_Update(orig_Update orig, global::HUD.FoodMeter.MeterCircle self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.FoodMeter.MeterCircle), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.FoodMeter.MeterCircle), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On.MoreSlugcats
{
    public static partial class HypothermiaMeter
    {
        public delegate void orig_Update(global::MoreSlugcats.HypothermiaMeter self);
        public delegate void hook_Update(orig_Update orig, global::MoreSlugcats.HypothermiaMeter self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.HypothermiaMeter), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.HypothermiaMeter), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class Spider
    {
        public delegate void orig_Crawl(global::Spider self);
        public delegate void hook_Crawl(orig_Crawl orig, global::Spider self);
        public static event hook_Crawl Crawl
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Spider), "Crawl", typeof(orig_Crawl), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Spider), "Crawl", typeof(orig_Crawl), false), value);
        }
        public delegate void orig_Attached(global::Spider self);
        public delegate void hook_Attached(orig_Attached orig, global::Spider self);
        public static event hook_Attached Attached
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Spider), "Attached", typeof(orig_Attached), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Spider), "Attached", typeof(orig_Attached), false), value);
        }
        public delegate bool orig_TryToAttatch(global::Spider self);
        public delegate bool hook_TryToAttatch(orig_TryToAttatch orig, global::Spider self);
        public static event hook_TryToAttatch TryToAttatch
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Spider), "TryToAttatch", typeof(orig_TryToAttatch), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Spider), "TryToAttatch", typeof(orig_TryToAttatch), false), value);
        }
    }
}
namespace On.Expedition
{
    public static partial class ExpeditionGame
    {
        public static partial class PursuedTracker
        {
            public delegate void orig_Update(global::Expedition.ExpeditionGame.PursuedTracker self);
            public delegate void hook_Update(orig_Update orig, global::Expedition.ExpeditionGame.PursuedTracker self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Expedition.ExpeditionGame.PursuedTracker), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Expedition.ExpeditionGame.PursuedTracker), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class PoleMimic
    {
        public delegate void orig_Act(global::PoleMimic self);
        public delegate void hook_Act(orig_Act orig, global::PoleMimic self);
        public static event hook_Act Act
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PoleMimic), "Act", typeof(orig_Act), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PoleMimic), "Act", typeof(orig_Act), false), value);
        }
        public delegate void orig_Update(global::PoleMimic self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::PoleMimic self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PoleMimic), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PoleMimic), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class GraphicsModule
    {
        public delegate void orig_ctor(global::GraphicsModule self, global::PhysicalObject ow, bool internalContainers);
        public delegate void hook_ctor(orig_ctor orig, global::GraphicsModule self, global::PhysicalObject ow, bool internalContainers);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::GraphicsModule), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::GraphicsModule), "ctor", typeof(orig_ctor), false), value);
        }
    }
}
namespace On
{
    public static partial class PhysicalObject
    {
        public delegate void orig_RemoveGraphicsModule(global::PhysicalObject self);
        public delegate void hook_RemoveGraphicsModule(orig_RemoveGraphicsModule orig, global::PhysicalObject self);
        public static event hook_RemoveGraphicsModule RemoveGraphicsModule
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PhysicalObject), "RemoveGraphicsModule", typeof(orig_RemoveGraphicsModule), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PhysicalObject), "RemoveGraphicsModule", typeof(orig_RemoveGraphicsModule), false), value);
        }
    }
}
namespace On.MoreSlugcats
{
    public static partial class MSCRoomSpecificScript
    {
        public delegate void orig_AddRoomSpecificScript(global::Room room);
        public delegate void hook_AddRoomSpecificScript(orig_AddRoomSpecificScript orig, global::Room room);
        public static event hook_AddRoomSpecificScript AddRoomSpecificScript
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::MoreSlugcats.MSCRoomSpecificScript), "AddRoomSpecificScript", typeof(orig_AddRoomSpecificScript), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::MoreSlugcats.MSCRoomSpecificScript), "AddRoomSpecificScript", typeof(orig_AddRoomSpecificScript), true), value);
        }
    }
}
namespace On
{
    public static partial class TentaclePlant
    {
        public delegate void orig_Update(global::TentaclePlant self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::TentaclePlant self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::TentaclePlant), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::TentaclePlant), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class AirBreatherCreature
    {
        public delegate void orig_Update(global::AirBreatherCreature self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::AirBreatherCreature self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::AirBreatherCreature), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::AirBreatherCreature), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class ArenaGameSession
    {
        public delegate int orig_PlayersStillActive(global::ArenaGameSession self, bool addToAliveTime, bool dontCountSandboxLosers);
        public delegate int hook_PlayersStillActive(orig_PlayersStillActive orig, global::ArenaGameSession self, bool addToAliveTime, bool dontCountSandboxLosers);
        public static event hook_PlayersStillActive PlayersStillActive
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ArenaGameSession), "PlayersStillActive", typeof(orig_PlayersStillActive), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ArenaGameSession), "PlayersStillActive", typeof(orig_PlayersStillActive), false), value);
        }
    }
}
namespace On
{
    public static partial class Water
    {
        public delegate void orig_Update(global::Water self);
        public delegate void hook_Update(orig_Update orig, global::Water self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Water), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Water), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class Weapon
    {
        public delegate bool orig_HitThisObject(global::Weapon self, global::PhysicalObject obj);
        public delegate bool hook_HitThisObject(orig_HitThisObject orig, global::Weapon self, global::PhysicalObject obj);
        public static event hook_HitThisObject HitThisObject
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Weapon), "HitThisObject", typeof(orig_HitThisObject), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Weapon), "HitThisObject", typeof(orig_HitThisObject), false), value);
        }
    }
}
namespace On
{
    public static partial class WorldLoader
    {
        public delegate string orig_FindRoomFile(string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning);
        public delegate string hook_FindRoomFile(orig_FindRoomFile orig, string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning);
        public static event hook_FindRoomFile FindRoomFile
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::WorldLoader), "FindRoomFile", typeof(orig_FindRoomFile), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::WorldLoader), "FindRoomFile", typeof(orig_FindRoomFile), true), value);
        }
        public delegate bool orig_ShouldThisCritterRespawn(global::WorldLoader self, int spawnerNumber);
        public delegate bool hook_ShouldThisCritterRespawn(orig_ShouldThisCritterRespawn orig, global::WorldLoader self, int spawnerNumber);
        public static event hook_ShouldThisCritterRespawn ShouldThisCritterRespawn
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::WorldLoader), "ShouldThisCritterRespawn", typeof(orig_ShouldThisCritterRespawn), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::WorldLoader), "ShouldThisCritterRespawn", typeof(orig_ShouldThisCritterRespawn), false), value);
        }
        public delegate int orig_HowManyOfThisCritterShouldRespawn(global::WorldLoader self, int spawnerNumber, int max);
        public delegate int hook_HowManyOfThisCritterShouldRespawn(orig_HowManyOfThisCritterShouldRespawn orig, global::WorldLoader self, int spawnerNumber, int max);
        public static event hook_HowManyOfThisCritterShouldRespawn HowManyOfThisCritterShouldRespawn
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::WorldLoader), "HowManyOfThisCritterShouldRespawn", typeof(orig_HowManyOfThisCritterShouldRespawn), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::WorldLoader), "HowManyOfThisCritterShouldRespawn", typeof(orig_HowManyOfThisCritterShouldRespawn), false), value);
        }
    }
}
namespace On
{
    public static partial class PathFinder
    {
        public delegate global::PathFinder.PathingCell orig_PathingCellAtWorldCoordinate(global::PathFinder self, WorldCoordinate coord);
        public delegate global::PathFinder.PathingCell hook_PathingCellAtWorldCoordinate(orig_PathingCellAtWorldCoordinate orig, global::PathFinder self, WorldCoordinate coord);
        public static event hook_PathingCellAtWorldCoordinate PathingCellAtWorldCoordinate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PathFinder), "PathingCellAtWorldCoordinate", typeof(orig_PathingCellAtWorldCoordinate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PathFinder), "PathingCellAtWorldCoordinate", typeof(orig_PathingCellAtWorldCoordinate), false), value);
        }
        public delegate AItile orig_AITileAtWorldCoordinate(global::PathFinder self, WorldCoordinate coord);
        public delegate AItile hook_AITileAtWorldCoordinate(orig_AITileAtWorldCoordinate orig, global::PathFinder self, WorldCoordinate coord);
        public static event hook_AITileAtWorldCoordinate AITileAtWorldCoordinate
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PathFinder), "AITileAtWorldCoordinate", typeof(orig_AITileAtWorldCoordinate), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PathFinder), "AITileAtWorldCoordinate", typeof(orig_AITileAtWorldCoordinate), false), value);
        }
        public delegate MovementConnection orig_AwayFromForbiddenEntrance(global::PathFinder self, WorldCoordinate origin);
        public delegate MovementConnection hook_AwayFromForbiddenEntrance(orig_AwayFromForbiddenEntrance orig, global::PathFinder self, WorldCoordinate origin);
        public static event hook_AwayFromForbiddenEntrance AwayFromForbiddenEntrance
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PathFinder), "AwayFromForbiddenEntrance", typeof(orig_AwayFromForbiddenEntrance), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PathFinder), "AwayFromForbiddenEntrance", typeof(orig_AwayFromForbiddenEntrance), false), value);
        }
        public delegate int orig_ForbiddenEntranceDist(global::PathFinder self, WorldCoordinate origin);
        public delegate int hook_ForbiddenEntranceDist(orig_ForbiddenEntranceDist orig, global::PathFinder self, WorldCoordinate origin);
        public static event hook_ForbiddenEntranceDist ForbiddenEntranceDist
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::PathFinder), "ForbiddenEntranceDist", typeof(orig_ForbiddenEntranceDist), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::PathFinder), "ForbiddenEntranceDist", typeof(orig_ForbiddenEntranceDist), false), value);
        }
    }
}
namespace On.Menu
{
    public static partial class ControlMap
    {
        public delegate void orig_ctor(global::Menu.ControlMap self, global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions);
        public delegate void hook_ctor(orig_ctor orig, global::Menu.ControlMap self, global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions);
        public static event hook_ctor ctor
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Menu.ControlMap), "ctor", typeof(orig_ctor), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Menu.ControlMap), "ctor", typeof(orig_ctor), false), value);
        }
    }
}
namespace On
{
    public static partial class RoomCamera
    {
        public static partial class SpriteLeaser
        {
            public delegate void orig_Update(global::RoomCamera.SpriteLeaser self, float timeStacker, global::RoomCamera rCam, Vector2 camPos);
            public delegate void hook_Update(orig_Update orig, global::RoomCamera.SpriteLeaser self, float timeStacker, global::RoomCamera rCam, Vector2 camPos);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RoomCamera.SpriteLeaser), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RoomCamera.SpriteLeaser), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class RoomRealizer
    {
        public delegate bool orig_CanAbstractizeRoom(global::RoomRealizer self, global::RoomRealizer.RealizedRoomTracker tracker);
        public delegate bool hook_CanAbstractizeRoom(orig_CanAbstractizeRoom orig, global::RoomRealizer self, global::RoomRealizer.RealizedRoomTracker tracker);
        public static event hook_CanAbstractizeRoom CanAbstractizeRoom
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RoomRealizer), "CanAbstractizeRoom", typeof(orig_CanAbstractizeRoom), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RoomRealizer), "CanAbstractizeRoom", typeof(orig_CanAbstractizeRoom), false), value);
        }
    }
}
namespace On.HUD
{
    public static partial class Map
    {
        public delegate void orig_Draw(global::HUD.Map self, float timeStacker);
        public delegate void hook_Draw(orig_Draw orig, global::HUD.Map self, float timeStacker);
        public static event hook_Draw Draw
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::HUD.Map), "Draw", typeof(orig_Draw), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::HUD.Map), "Draw", typeof(orig_Draw), false), value);
        }
    }
}
namespace On.JollyCoop.JollyHUD
{
    public static partial class JollyMeter
    {
        public delegate void orig_Update(global::JollyCoop.JollyHUD.JollyMeter self);
        public delegate void hook_Update(orig_Update orig, global::JollyCoop.JollyHUD.JollyMeter self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::JollyCoop.JollyHUD.JollyMeter), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::JollyCoop.JollyHUD.JollyMeter), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On.JollyCoop
{
    public static partial class JollyCustom
    {
        public delegate void orig_WarpAndRevivePlayer(global::AbstractCreature absPlayer, global::AbstractRoom newRoom, WorldCoordinate position);
        public delegate void hook_WarpAndRevivePlayer(orig_WarpAndRevivePlayer orig, global::AbstractCreature absPlayer, global::AbstractRoom newRoom, WorldCoordinate position);
        public static event hook_WarpAndRevivePlayer WarpAndRevivePlayer
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::JollyCoop.JollyCustom), "WarpAndRevivePlayer", typeof(orig_WarpAndRevivePlayer), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::JollyCoop.JollyCustom), "WarpAndRevivePlayer", typeof(orig_WarpAndRevivePlayer), true), value);
        }
    }
}
namespace On
{
    public static partial class SSOracleBehavior
    {
        public static partial class PebblesConversation
        {
            public delegate void orig_AddEvents(global::SSOracleBehavior.PebblesConversation self);
            public delegate void hook_AddEvents(orig_AddEvents orig, global::SSOracleBehavior.PebblesConversation self);
            public static event hook_AddEvents AddEvents
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.PebblesConversation), "AddEvents", typeof(orig_AddEvents), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.PebblesConversation), "AddEvents", typeof(orig_AddEvents), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class SSOracleBehavior
    {
        public static partial class ThrowOutBehavior
        {
            public delegate void orig_Update(global::SSOracleBehavior.ThrowOutBehavior self);
            public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior.ThrowOutBehavior self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.ThrowOutBehavior), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.ThrowOutBehavior), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class SSOracleBehavior
    {
        public static partial class SSOracleMeetWhite
        {
            public delegate void orig_NextCommunication(global::SSOracleBehavior.SSOracleMeetWhite self);
            public delegate void hook_NextCommunication(orig_NextCommunication orig, global::SSOracleBehavior.SSOracleMeetWhite self);
            public static event hook_NextCommunication NextCommunication
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSOracleMeetWhite), "NextCommunication", typeof(orig_NextCommunication), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSOracleMeetWhite), "NextCommunication", typeof(orig_NextCommunication), false), value);
            }
            public delegate void orig_Update(global::SSOracleBehavior.SSOracleMeetWhite self);
            public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior.SSOracleMeetWhite self);
            public static event hook_Update Update
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSOracleMeetWhite), "Update", typeof(orig_Update), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::SSOracleBehavior.SSOracleMeetWhite), "Update", typeof(orig_Update), false), value);
            }
        }
    }
}
namespace On
{
    public static partial class ModManager
    {
        public delegate bool orig_CheckInitIssues(Action<string> onIssue);
        public delegate bool hook_CheckInitIssues(orig_CheckInitIssues orig, Action<string> onIssue);
        public static event hook_CheckInitIssues CheckInitIssues
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ModManager), "CheckInitIssues", typeof(orig_CheckInitIssues), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ModManager), "CheckInitIssues", typeof(orig_CheckInitIssues), true), value);
        }
    }
}
namespace On
{
    public static partial class ShelterDoor
    {
        public delegate void orig_Close(global::ShelterDoor self);
        public delegate void hook_Close(orig_Close orig, global::ShelterDoor self);
        public static event hook_Close Close
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ShelterDoor), "Close", typeof(orig_Close), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ShelterDoor), "Close", typeof(orig_Close), false), value);
        }
    }
}
namespace On.RWCustom
{
    public static partial class Custom
    {
        public delegate float orig_BetweenRoomsDistance(global::World world, WorldCoordinate a, WorldCoordinate b);
        public delegate float hook_BetweenRoomsDistance(orig_BetweenRoomsDistance orig, global::World world, WorldCoordinate a, WorldCoordinate b);
        public static event hook_BetweenRoomsDistance BetweenRoomsDistance
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RWCustom.Custom), "BetweenRoomsDistance", typeof(orig_BetweenRoomsDistance), true), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RWCustom.Custom), "BetweenRoomsDistance", typeof(orig_BetweenRoomsDistance), true), value);
        }
    }
}
namespace On
{
    public static partial class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static event hook_OnModsInit OnModsInit
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorld), "OnModsInit", typeof(orig_OnModsInit), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorld), "OnModsInit", typeof(orig_OnModsInit), false), value);
        }
        public delegate void orig_PostModsInit(global::RainWorld self);
        public delegate void hook_PostModsInit(orig_PostModsInit orig, global::RainWorld self);
        public static event hook_PostModsInit PostModsInit
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::RainWorld), "PostModsInit", typeof(orig_PostModsInit), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::RainWorld), "PostModsInit", typeof(orig_PostModsInit), false), value);
        }
    }
}
namespace On
{
    public static partial class Tracker
    {
        public delegate void orig_Update(global::Tracker self);
        public delegate void hook_Update(orig_Update orig, global::Tracker self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Tracker), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Tracker), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class LizardState
    {
        public delegate void orig_LoadFromString(global::LizardState self, string[] s);
        public delegate void hook_LoadFromString(orig_LoadFromString orig, global::LizardState self, string[] s);
        public static event hook_LoadFromString LoadFromString
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::LizardState), "LoadFromString", typeof(orig_LoadFromString), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::LizardState), "LoadFromString", typeof(orig_LoadFromString), false), value);
        }
    }
}
namespace On
{
    public static partial class Vulture
    {
        public static partial class VultureState
        {
            public delegate void orig_LoadFromString(global::Vulture.VultureState self, string[] s);
            public delegate void hook_LoadFromString(orig_LoadFromString orig, global::Vulture.VultureState self, string[] s);
            public static event hook_LoadFromString LoadFromString
            {
                add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Vulture.VultureState), "LoadFromString", typeof(orig_LoadFromString), false), value);
                remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Vulture.VultureState), "LoadFromString", typeof(orig_LoadFromString), false), value);
            }
        }
    }
}
namespace On.Music
{
    public static partial class PlayerThreatTracker
    {
        public delegate void orig_Update(global::Music.PlayerThreatTracker self);
        public delegate void hook_Update(orig_Update orig, global::Music.PlayerThreatTracker self);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::Music.PlayerThreatTracker), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::Music.PlayerThreatTracker), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On
{
    public static partial class ThreatDetermination
    {
        public delegate void orig_Update(global::ThreatDetermination self, global::RainWorldGame game);
        public delegate void hook_Update(orig_Update orig, global::ThreatDetermination self, global::RainWorldGame game);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::ThreatDetermination), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::ThreatDetermination), "Update", typeof(orig_Update), false), value);
        }
    }
}
namespace On.VoidSea
{
    public static partial class VoidSeaScene
    {
        public delegate void orig_Update(global::VoidSea.VoidSeaScene self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::VoidSea.VoidSeaScene self, bool eu);
        public static event hook_Update Update
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VoidSea.VoidSeaScene), "Update", typeof(orig_Update), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VoidSea.VoidSeaScene), "Update", typeof(orig_Update), false), value);
        }
        public delegate void orig_VoidSeaTreatment(global::VoidSea.VoidSeaScene self, global::Player player, float swimSpeed);
        public delegate void hook_VoidSeaTreatment(orig_VoidSeaTreatment orig, global::VoidSea.VoidSeaScene self, global::Player player, float swimSpeed);
        public static event hook_VoidSeaTreatment VoidSeaTreatment
        {
            add => HookEndpointManager.Add(HookGenTarget.Find(typeof(global::VoidSea.VoidSeaScene), "VoidSeaTreatment", typeof(orig_VoidSeaTreatment), false), value);
            remove => HookEndpointManager.Remove(HookGenTarget.Find(typeof(global::VoidSea.VoidSeaScene), "VoidSeaTreatment", typeof(orig_VoidSeaTreatment), false), value);
        }
    }
}
