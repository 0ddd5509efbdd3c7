// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Spider : InsectoidCreature
{
    public Spider(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    /// <summary>The creature update, then the spider crawls while conscious.</summary>
    public override void Update(bool eu)
    {
        base.Update(eu);
        if (Consious) Crawl();
    }

    public virtual void Crawl() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => { }, this);
    public virtual void Attached() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => { }, this);
    public virtual bool TryToAttatch() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => false, this);

    /// <summary>The line of spiders this one walks in, or null.</summary>
    public Spider.SpiderCentipede centipede;
    public MovementConnection followingConnection;
    public MovementConnection lastFollowingConnection;
    public MovementConnection lastShortCut;
    public int outsideAccessibleCounter;

    /// <summary>Moves along a connection: movement physics is not simulated here.</summary>
    public virtual void Move(MovementConnection con) { }

    /// <summary>Spiders that walk in a line behind a first spider and hunt together.</summary>
    public partial class SpiderCentipede
    {
        /// <summary>The spiders in the line, first spider first.</summary>
        public List<Spider> body = new List<Spider>();
        /// <summary>All spiders of the group.</summary>
        public List<Spider> spiders = new List<Spider>();
        public Creature prey;

        public Spider FirstSpider => body.Count > 0 ? body[0] : null;
    }
}
