// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using UnityEngine;
using RWCustom;

public partial class LizardTongue
{
    public partial class State : ExtEnum<State>
    {
        public State(string value, bool register = false) : base(value, register) { }
        public static readonly State Hidden = new State("Hidden", true);
        public static readonly State LashingOut = new State("LashingOut", true);
        public static readonly State Attatched = new State("Attatched", true);
        public static readonly State AttachedInSmallObject = new State("AttachedInSmallObject", true);
        public static readonly State Retracting = new State("Retracting", true);
    }

    public Lizard lizard;

    public LizardTongue(Lizard lizard)
    {
        this.lizard = lizard;
    }

    public State state = State.Hidden;
    public Vector2 pos;
    public Vector2 lastPos;
    public BodyChunk attached;
    public float lashOutSpeed;
    public int delay;
    public bool biteInanimate;
    public float involuntaryReleaseChance;
    public float voluntaryReleaseChance;
    public float detatchMinDistanceCreature;
    public float detatchMinDistanceTerrain;

    public bool Out => state != State.Hidden;
    public bool Ready => state == State.Hidden;
    public bool StuckToSomething => state == State.Attatched || state == State.AttachedInSmallObject;

    // IL-hooked by the plug-in (the IL is only read): plain bookkeeping bodies. The tongue's
    // flight is not simulated: lashing out keeps the point it is sent to.
    public void LashOut(Vector2 target)
    {
        state = State.LashingOut;
        pos = target;
    }

    public void Retract()
    {
        state = State.Retracting;
        attached = null;
    }

    public void Update()
    {
        lastPos = pos;
    }
}
