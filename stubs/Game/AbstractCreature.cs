// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class AbstractCreature : AbstractPhysicalObject
{
    public CreatureTemplate creatureTemplate;
    /// <summary>The creature in a realized room; null while it is abstract.</summary>
    public Creature realizedCreature;
    public CreatureState state;
    public AbstractCreatureAI abstractAI;
    /// <summary>True while a player steers the creature.</summary>
    public bool controlled;
    public float Hypothermia;
    public bool HypothermiaImmune;
    public bool Winterized;
    public bool ignoreCycle;
    public bool nightCreature;
    public bool preCycle;
    public int remainInDenCounter;
    public int karmicPotential;
    /// <summary>True for creatures that tentacles do not grab.</summary>
    public bool tentacleImmune;
    public AbstractCreature.Personality personality;

    /// <summary>A creature's temper, each trait 0..1.</summary>
    public partial struct Personality
    {
        public float sympathy;
        public float energy;
        public float bravery;
        public float nervous;
        public float aggression;
    }

    public AbstractCreature(World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID) : base(world, AbstractPhysicalObject.AbstractObjectType.Creature, realizedCreature, pos, ID)
    {
        // Setup leaves personality at its default, every trait 0, and abstractAI null. The game
        // derives the personality from the ID and gives creatures with an AI an abstract AI.
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID) => { self.Setup(world, creatureTemplate, realizedCreature, pos, ID); }, this, world, creatureTemplate, realizedCreature, pos, ID);
    }

    void Setup(World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID)
    {
        this.world = world;
        this.creatureTemplate = creatureTemplate;
        this.realizedCreature = realizedCreature;
        realizedObject = realizedCreature;
        this.pos = pos;
        this.ID = ID;
        state = MakeState();
        CreatureTemplate.Type t = creatureTemplate?.type;
        if (ScavengerKind(t))
        {
            // A scavenger carries some karma: 1 or 2 by its ID, one more for an elite, two more for the king.
            karmicPotential = 1 + (ID.RandomSeed & 1) + (t == DLCSharedEnums.CreatureTemplateType.ScavengerElite ? 1 : t == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing ? 2 : 0);
        }
    }

    /// <summary>A player state for slugcats, the state class of lizards, vultures and stowaway bugs, a health state for the rest.</summary>
    CreatureState MakeState()
    {
        CreatureTemplate.Type t = creatureTemplate?.type;
        if (t == CreatureTemplate.Type.Slugcat || t == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC)
        {
            return new PlayerState(this, 0, null, false);
        }
        System.Type stateType = typeof(HealthState);
        if (creatureTemplate != null && creatureTemplate.IsLizard)
        {
            stateType = typeof(LizardState);
        }
        else if (creatureTemplate != null && creatureTemplate.IsVulture)
        {
            stateType = typeof(Vulture.VultureState);
        }
        else if (t == DLCSharedEnums.CreatureTemplateType.StowawayBug)
        {
            stateType = typeof(MoreSlugcats.StowawayBugState);
        }
        CreatureState made = MakeInstance(stateType, new[] { typeof(AbstractCreature) }, new object[] { this }) as CreatureState;
        if (made == null)
        {
            made = new HealthState(this);
        }
        made.creature = this;
        return made;
    }

    /// <summary>Makes an instance with the constructor that takes these argument types, or else the parameterless one; null when there is neither.</summary>
    static object MakeInstance(System.Type type, System.Type[] argTypes, object[] args)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        ConstructorInfo ctor = type.GetConstructor(flags, null, argTypes, null);
        if (ctor != null)
        {
            return ctor.Invoke(args);
        }
        ctor = type.GetConstructor(flags, null, System.Type.EmptyTypes, null);
        return ctor?.Invoke(new object[0]);
    }

    /// <summary>Whether the type is one of the scavengers.</summary>
    static bool ScavengerKind(CreatureTemplate.Type t) =>
        t == CreatureTemplate.Type.Scavenger || t == DLCSharedEnums.CreatureTemplateType.ScavengerElite || t == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing;

    /// <summary>The creature class for this creature's template.</summary>
    System.Type RealizedClass()
    {
        CreatureTemplate.Type t = creatureTemplate?.type;
        if (t == null) return typeof(Creature);
        if (t == CreatureTemplate.Type.Slugcat || t == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC) return typeof(Player);
        if (t == Hailstorm.HSEnums.CreatureType.FreezerLizard) return typeof(Hailstorm.ColdLizard);
        if (creatureTemplate.IsLizard) return typeof(Lizard);
        if (creatureTemplate.IsVulture) return typeof(Vulture);
        if (ScavengerKind(t)) return typeof(Scavenger);
        if (t == CreatureTemplate.Type.Centipede) return typeof(Centipede);
        if (t == CreatureTemplate.Type.DaddyLongLegs || t == CreatureTemplate.Type.BrotherLongLegs || t == DLCSharedEnums.CreatureTemplateType.TerrorLongLegs || t == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.HunterDaddy) return typeof(DaddyLongLegs);
        if (t == CreatureTemplate.Type.MirosBird) return typeof(MirosBird);
        if (t == CreatureTemplate.Type.PoleMimic) return typeof(PoleMimic);
        if (t == CreatureTemplate.Type.TentaclePlant) return typeof(TentaclePlant);
        if (t == CreatureTemplate.Type.Spider) return typeof(Spider);
        if (t == CreatureTemplate.Type.BigSpider) return typeof(BigSpider);
        if (t == CreatureTemplate.Type.Leech || t == CreatureTemplate.Type.SeaLeech || t == DLCSharedEnums.CreatureTemplateType.JungleLeech) return typeof(Leech);
        if (t == CreatureTemplate.Type.CicadaA || t == CreatureTemplate.Type.CicadaB) return typeof(Cicada);
        if (t == CreatureTemplate.Type.BigEel) return typeof(BigEel);
        if (t == DLCSharedEnums.CreatureTemplateType.StowawayBug) return typeof(MoreSlugcats.StowawayBug);
        if (t == CreatureTemplate.Type.Deer) return typeof(Deer);
        if (t == CreatureTemplate.Type.DropBug) return typeof(DropBug);
        if (t == CreatureTemplate.Type.EggBug) return typeof(EggBug);
        return typeof(Creature);
    }

    /// <summary>Makes the realized creature of the template's class when there is none yet.</summary>
    public override void Realize()
    {
        if (realizedCreature != null)
        {
            return;
        }
        Creature made = MakeInstance(RealizedClass(), new[] { typeof(AbstractCreature), typeof(World) }, new object[] { this, world }) as Creature;
        if (made == null)
        {
            made = new Creature(this, world);
        }
        made.abstractCreature = this;
        made.abstractPhysicalObject = this;
        if (made.bodyChunks.Length == 0)
        {
            // A creature class that makes no body of its own gets a single chunk, small and light for a small creature.
            bool small = creatureTemplate != null && creatureTemplate.smallCreature;
            made.bodyChunks = new BodyChunk[] { new BodyChunk(made, 0, default(Vector2), small ? 5f : 10f, small ? 0.1f : 1f) };
        }
        if (made.grasps.Length == 0 && creatureTemplate != null && creatureTemplate.grasps > 0)
        {
            made.grasps = new Creature.Grasp[creatureTemplate.grasps];
        }
        realizedCreature = made;
        realizedObject = made;
    }

    public virtual void DropCarriedObject(int graspIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int graspIndex) => { self.PlainDropCarriedObject(graspIndex); }, this, graspIndex);
    public virtual void IsEnteringDen(WorldCoordinate den) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate den) => { self.InDen = true; self.pos = den; }, this, den);
    public virtual void IsExitingDen() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => { self.InDen = false; }, this);
    public override void Move(WorldCoordinate newCoord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate newCoord) => { self.MoveToCoordinate(newCoord); }, this, newCoord);
    public virtual bool WantToStayInDenUntilEndOfCycle() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => false, this);
    /// <summary>
    /// Does nothing in this stub beyond running hooks. In the game, the abstract update advances
    /// the creature's abstract AI.
    /// </summary>
    public virtual void Update(int time) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int time) => { }, this, time);
    public virtual bool DrainWorldDenFlooded() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => false, this);
    public virtual void InDenUpdate(int time) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int time) => { if (self.remainInDenCounter > 0) self.remainInDenCounter = Math.Max(0, self.remainInDenCounter - time); }, this, time);
    public virtual void OpportunityToEnterDen(WorldCoordinate den) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate den) => { }, this, den);
    public virtual void Abstractize(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate coord) => { self.PlainAbstractize(coord); }, this, coord);
    /// <summary>
    /// Always false in this stub. The game reports whether that camera follows this creature.
    /// </summary>
    public virtual bool FollowedByCamera(int cameraNumber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int cameraNumber) => false, this, cameraNumber);

    /// <summary>Ends the grip stick of that grasp (this creature carrying an object with it).</summary>
    void PlainDropCarriedObject(int graspIndex)
    {
        for (int i = stuckObjects.Count - 1; i >= 0; i--)
        {
            if (stuckObjects[i] is AbstractPhysicalObject.CreatureGripStick grip && grip.A == this && grip.grasp == graspIndex)
            {
                grip.Deactivate();
            }
        }
    }

    /// <summary>The realized creature leaves its room and is dropped; the creature is abstract at the coordinate.</summary>
    void PlainAbstractize(WorldCoordinate coord)
    {
        if (realizedCreature != null)
        {
            realizedCreature.RemoveFromRoom();
            realizedCreature = null;
        }
        realizedObject = null;
        Move(coord);
    }
}
