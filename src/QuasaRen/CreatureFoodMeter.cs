using System.Collections.Generic;
using UnityEngine;

namespace QuasaRen;

/// <summary>
/// The food meter of a controlled host: one pip per point of the host's stomach
/// (vars().maxFood), solid up to vars().food, the next pip growing with the quarter points, and a
/// bar after the pips needed to hibernate (vars().foodToHibernate). The row sits above the
/// player's own food meter; several hosts' meters stack upwards in the order CreatureFoodMeterIndex
/// gives. It shows while visibleCounter runs (set to 80 by the den code, and when the host's food or
/// quarter food changes) or while the player's food meter shows, and only while the host is
/// controlled.
/// </summary>
public class CreatureFoodMeter : HUD.HudPart
{
    public Creature creature;
    public int visibleCounter;
    public int lastFood;
    public int lastQuarterFood;
    public float fade;
    public float lastFade;
    public Vector2 pos;
    public Vector2 lastPos;
    public FContainer container;
    public List<FSprite> pips = new List<FSprite>();
    public FSprite hibernateBar;

    public CreatureFoodMeter(HUD.HUD hud, Creature creature) : base(hud)
    {
        this.creature = creature;
        container = hud.fContainers[1];
        // Futile_White is a 16 px square: the bar is 2 px wide and 20 px high.
        hibernateBar = new FSprite("Futile_White");
        hibernateBar.scaleX = 2f / 16f;
        hibernateBar.scaleY = 20f / 16f;
        hibernateBar.alpha = 0f;
        container.AddChild(hibernateBar);
        pos = MeterPos();
        lastPos = pos;
        lastFood = creature.vars().food;
        lastQuarterFood = creature.vars().quarterfood;
    }

    /// <summary>
    /// 30 px above the player's food meter per place in the stack, starting with the first place.
    /// </summary>
    public Vector2 MeterPos()
    {
        if (hud.foodMeter == null)
        {
            return pos;
        }
        return hud.foodMeter.pos + new Vector2(0f, 30f * (Mathf.Max(hud.CreatureFoodMeterIndex(this), 0) + 1));
    }

    public override void Update()
    {
        lastPos = pos;
        lastFade = fade;
        // A host that is gone takes its meter with it.
        if (creature == null || creature.slatedForDeletetion)
        {
            RemoveSprites();
            slatedForDeletion = true;
            return;
        }
        Main.ParasiteVariables vars = creature.vars();
        // The row follows the stomach size, which can change (a centipede's grows with its size).
        while (pips.Count < vars.maxFood)
        {
            FSprite pip = new FSprite("Futile_White");
            pip.alpha = 0f;
            container.AddChild(pip);
            pips.Add(pip);
        }
        while (pips.Count > vars.maxFood)
        {
            pips[pips.Count - 1].RemoveFromContainer();
            pips.RemoveAt(pips.Count - 1);
        }
        if (vars.food != lastFood || vars.quarterfood != lastQuarterFood)
        {
            visibleCounter = 80;
            lastFood = vars.food;
            lastQuarterFood = vars.quarterfood;
        }
        bool show = Main.isParasiteControlled(creature) && (visibleCounter > 0 || (hud.foodMeter != null && hud.foodMeter.visibleCounter > 0));
        if (visibleCounter > 0)
        {
            visibleCounter--;
        }
        fade = Main.Approach(fade, show ? 1f : 0f, 0.1f, 0.05f);
        pos = MeterPos();
    }

    public override void Draw(float timeStacker)
    {
        if (slatedForDeletion || creature == null)
        {
            return;
        }
        Main.ParasiteVariables vars = creature.vars();
        float alpha = Mathf.Lerp(lastFade, fade, timeStacker);
        Vector2 drawPos = Vector2.Lerp(lastPos, pos, timeStacker);
        // Pips are 20 px apart: full ones are 12 px and solid, empty ones 6 px and faint, and the
        // pip being filled grows from 6 to 12 px with the quarter points.
        for (int i = 0; i < pips.Count; i++)
        {
            float size = i < vars.food ? 12f : (i == vars.food ? Mathf.Lerp(6f, 12f, vars.quarterfood / 4f) : 6f);
            pips[i].SetPosition(drawPos + new Vector2(i * 20f, 0f));
            pips[i].scale = size / 16f;
            pips[i].alpha = alpha * (i < vars.food ? 1f : 0.35f);
            pips[i].isVisible = alpha > 0f;
        }
        // The bar stands between the last pip needed to hibernate and the next one, and is left out
        // when hibernating needs a full stomach.
        hibernateBar.SetPosition(drawPos + new Vector2((vars.foodToHibernate - 0.5f) * 20f, 0f));
        hibernateBar.alpha = alpha;
        hibernateBar.isVisible = alpha > 0f && vars.foodToHibernate > 0 && vars.foodToHibernate < pips.Count;
    }

    /// <summary>
    /// Takes the meter's sprites out of the HUD container.
    /// </summary>
    public void RemoveSprites()
    {
        foreach (FSprite pip in pips)
        {
            pip.RemoveFromContainer();
        }
        pips.Clear();
        hibernateBar.RemoveFromContainer();
    }
}
