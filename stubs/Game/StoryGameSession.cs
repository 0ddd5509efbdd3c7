// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>A story (campaign) session: the character played and its save state, loaded from the progression's saved game when the session is made.</summary>
public partial class StoryGameSession : GameSession
{
    public SlugcatStats.Name saveStateNumber;
    public SaveState saveState;
    /// <summary>Objects whose whereabouts are kept across cycles.</summary>
    public List<AbstractPhysicalObject> persistentObjectTrackers = new List<AbstractPhysicalObject>();

    public StoryGameSession(SlugcatStats.Name saveStateNumber, RainWorldGame game) : base(game)
    {
        this.saveStateNumber = saveStateNumber;
        saveState = new SaveState(saveStateNumber, game != null && game.rainWorld != null ? game.rainWorld.progression : null);
        if (saveState.progression != null) saveState.LoadGame(saveState.progression.savedGame, game);
        characterStats = new SlugcatStats(saveStateNumber, saveState.malnourished);
    }

    /// <summary>How many slugpups may appear in the world: none, unless a mod says otherwise.</summary>
    public int slugPupMaxCount => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (StoryGameSession self) => 0, this);

    public void AddNewPersistentTracker(AbstractPhysicalObject obj)
    {
        if (!persistentObjectTrackers.Contains(obj)) persistentObjectTrackers.Add(obj);
    }

    public void RemovePersistentTracker(AbstractPhysicalObject obj)
    {
        persistentObjectTrackers.Remove(obj);
    }
}
