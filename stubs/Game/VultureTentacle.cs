// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class VultureTentacle : Tentacle
{
    public Vulture vulture;
    public int tentacleNumber;
    /// <summary>Sideways direction of this wing: -1 or 1.</summary>
    public float tentacleDir;
    public Mode mode = Mode.Climb;
    /// <summary>0 = climbing shape, 1 = flying shape.</summary>
    public float flyingMode;
    public int stun;
    public bool attachedAtTip;
    public bool hasAnyGrip;
    public bool playGrabSound;
    public Vector2 desiredGrabPos;
    public float goForGoalPower;
    public int grabDelay;
    public int framesOfHittingTerrain;
    public int framesWithoutReaching;
    public int otherTentacleIsFlying;
    public int segmentsGrippingTerrain;
    public StaticSoundLoop wooshSound;
    public DebugSprite[] grabGoalSprites;

    /// <summary>The paired wing: tentacles come in pairs 0/1 (2/3, ...).</summary>
    public VultureTentacle OtherTentacle
    {
        get
        {
            if (vulture == null || vulture.tentacles == null) return this;
            int other = tentacleNumber ^ 1;
            return other >= 0 && other < vulture.tentacles.Length ? vulture.tentacles[other] : this;
        }
    }

    public void SwitchMode(Mode newMode)
    {
        mode = newMode;
    }

    public void ReleaseGrip()
    {
        attachedAtTip = false;
        hasAnyGrip = false;
    }

    /// <summary>Choosing where to reach is AI work: not simulated.</summary>
    public void UpdateDesiredGrabPos() { }

    /// <summary>Rating grip points is AI work: neutral 0.</summary>
    public float GripPointAttractiveness(IntVector2 pos) => 0f;

    /// <summary>How much the wing carries the body is physics: neutral 0.</summary>
    public float Support() => 0f;

    /// <summary>Terrain test for spreading the wings: not simulated.</summary>
    public bool WingSpace() => false;

    /// <summary>Terrain grip of one chunk is physics: not simulated.</summary>
    public bool GripTerrain(int chunk) => false;

    /// <summary>Thickness of the wing along its length is drawing detail: neutral 0.</summary>
    public float TentacleContour(float x) => 0f;

    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureTentacle self) => base.Update(), this);
    public virtual void FindGrabPos(ref List<IntVector2>? path)
    {
        object[] args = new object[] { this, path };
        HookEndpointManager.Invoke(MethodBase.GetCurrentMethod(), a => null, args);
        path = (List<IntVector2>)args[1];
    }
}
