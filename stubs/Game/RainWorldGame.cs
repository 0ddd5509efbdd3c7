// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// The running game: its session (story or arena), world, cameras and shortcut traffic. Each
/// <see cref="Update"/> is one tick: the rain timer, every abstract room, every realized room,
/// then the shortcuts and the cameras (with their HUDs).
/// </summary>
public partial class RainWorldGame : MainLoopProcess
{
    public RainWorld rainWorld;
    public GameSession session;
    public World world;
    public RoomCamera[] cameras;
    public ShortcutHandler shortcuts;
    public SetupValues setupValues;
    /// <summary>Flips every tick; passed to objects' Update as "eu".</summary>
    public bool evenUpdate;
    int nextIssuedId = 1000;

    /// <summary>
    /// Makes the game for the process manager: a story session as the character in the
    /// progression's <c>currentlySelectedSinglePlayerSlugcat</c>, one camera and the shortcut
    /// handler; it is now the running process, so no other process is pending. The world is set by
    /// whoever loads the region.
    /// </summary>
    public RainWorldGame(ProcessManager manager) : base(manager)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, ProcessManager manager) =>
        {
            self.rainWorld = manager.rainWorld;
            manager.currentMainLoop = self;
            manager.upcomingProcess = null;
            self.setupValues = new SetupValues();
            self.shortcuts = new ShortcutHandler(self);
            self.cameras = new RoomCamera[] { new RoomCamera(self, 0) };
            PlayerProgression progression = self.rainWorld != null ? self.rainWorld.progression : null;
            SlugcatStats.Name slugcat = progression != null && progression.miscProgressionData.currentlySelectedSinglePlayerSlugcat != null
                ? progression.miscProgressionData.currentlySelectedSinglePlayerSlugcat
                : SlugcatStats.Name.White;
            self.session = new StoryGameSession(slugcat, self);
        }, this, manager);
    }

    public bool IsStorySession => session is StoryGameSession;
    public bool IsArenaSession => session is ArenaGameSession;
    public StoryGameSession GetStorySession => session as StoryGameSession;
    public ArenaGameSession GetArenaGameSession => session as ArenaGameSession;
    /// <summary>The character played in story mode, else null.</summary>
    public SlugcatStats.Name StoryCharacter => IsStorySession ? GetStorySession.saveStateNumber : null;

    public List<AbstractCreature> Players => session != null ? session.Players : new List<AbstractCreature>();

    public List<AbstractCreature> AlivePlayers
    {
        get
        {
            List<AbstractCreature> list = new List<AbstractCreature>();
            foreach (AbstractCreature p in Players)
                if (p.state != null && p.state.alive) list.Add(p);
            return list;
        }
    }

    public List<AbstractCreature> NonPermaDeadPlayers
    {
        get
        {
            List<AbstractCreature> list = new List<AbstractCreature>();
            foreach (AbstractCreature p in Players)
                if (!(p.state is PlayerState ps && ps.permaDead)) list.Add(p);
            return list;
        }
    }

    /// <summary>The players whose state counts for ending the cycle: the living ones.</summary>
    public List<AbstractCreature> PlayersToProgressOrWin => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self) => self.AlivePlayers, this);

    /// <summary>The realized player the first camera follows, or null.</summary>
    public Player RealizedPlayerFollowedByCamera => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self) =>
        self.cameras != null && self.cameras.Length > 0 && self.cameras[0].followAbstractCreature != null ? self.cameras[0].followAbstractCreature.realizedCreature as Player : null, this);

    /// <summary>A new entity ID, numbered on from the last one given out.</summary>
    public EntityID GetNewID() => new EntityID(-1, nextIssuedId++);

    /// <summary>A number from 0 to 1 that depends only on the seed.</summary>
    public float SeededRandom(int seed) => (float)new System.Random(seed).NextDouble();

    /// <summary>Whether every player is dead, so that a co-op game is over.</summary>
    public bool JollyGameOverEvaluator(Creature.Grasp dependentOnGrasp)
    {
        foreach (AbstractCreature p in Players)
            if (p.state != null && p.state.alive) return false;
        return true;
    }

    /// <summary>Sets the shelter the story character wakes up in.</summary>
    public static void ForceSaveNewDenLocation(RainWorldGame game, string roomName, bool saveWorldStates)
    {
        if (game != null && game.IsStorySession) game.GetStorySession.saveState.denPosition = roomName;
    }

    /// <summary>One tick of the game.</summary>
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self) =>
    {
        self.evenUpdate = !self.evenUpdate;
        if (self.world != null)
        {
            if (self.world.rainCycle != null) self.world.rainCycle.Update();
            foreach (AbstractRoom room in self.world.abstractRooms.Clone() as AbstractRoom[])
                if (room != null) room.Update(1);
            foreach (AbstractRoom room in self.world.abstractRooms.Clone() as AbstractRoom[])
                if (room != null && room.realizedRoom != null) room.realizedRoom.Update();
        }
        if (self.shortcuts != null) self.shortcuts.Update();
        if (self.cameras != null)
            foreach (RoomCamera cam in self.cameras) cam.Update();
    }, this);

    /// <summary>The cycle is won: the save is brought up to date and kept as the progression's saved game, and the sleep screen is asked for.</summary>
    public virtual void Win(bool malnourished, bool fromWarpPoint) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, bool malnourished, bool fromWarpPoint) =>
    {
        if (self.manager.upcomingProcess != null) return;
        if (self.IsStorySession)
        {
            SaveState save = self.GetStorySession.saveState;
            save.BringUpToDate(self);
            save.malnourished = malnourished;
            save.cycleNumber++;
            if (save.progression != null) save.progression.savedGame = save.SaveToString();
        }
        self.manager.upcomingProcess = ProcessManager.ProcessID.SleepScreen;
    }, this, malnourished, fromWarpPoint);

    /// <summary>The players are lost: the death screen is asked for (at once when no grasp decides it).</summary>
    public virtual void GameOver(Creature.Grasp dependentOnGrasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorldGame self, Creature.Grasp dependentOnGrasp) =>
    {
        if (dependentOnGrasp == null && self.manager.upcomingProcess == null)
            self.manager.upcomingProcess = ProcessManager.ProcessID.DeathScreen;
    }, this, dependentOnGrasp);

    /// <summary>Debug switches of the game.</summary>
    public partial class SetupValues
    {
        public bool disableRain;
    }
}
