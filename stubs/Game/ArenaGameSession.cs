// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>An arena session: the sitting it belongs to and, for challenges, the challenge rules.</summary>
public partial class ArenaGameSession : GameSession
{
    public ArenaSitting arenaSitting;
    public MoreSlugcats.ChallengeInformation.ChallengeMeta chMeta;

    public ArenaGameSession(RainWorldGame game) : base(game) { }

    /// <summary>How many players are still alive.</summary>
    public virtual int PlayersStillActive(bool addToAliveTime, bool dontCountSandboxLosers) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArenaGameSession self, bool addToAliveTime, bool dontCountSandboxLosers) =>
    {
        int n = 0;
        foreach (AbstractCreature p in self.Players)
            if (p.state != null && p.state.alive) n++;
        return n;
    }, this, addToAliveTime, dontCountSandboxLosers);
}
