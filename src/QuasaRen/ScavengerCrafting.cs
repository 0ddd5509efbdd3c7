/*
 * Keeps a list of scavenger crafting recipes. Each recipe maps an unordered set of input object
 * types, repeats counted, to one result type, with an optional onFinish callback that adjusts the
 * crafted object and an optional addCond check on the actual inputs. InitCraftingRecipes must run
 * before any lookup, since it creates the list that NewRecipe appends to and GetRecipe scans. Both
 * GetRecipe overloads return the first registered recipe that matches, so registration order
 * breaks ties, or null when none does.
 */
using MonoMod.RuntimeDetour.HookGen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaRen
{
    public static class ScavengerCrafting
    {

        /// <summary>
        /// items lists the inputs, with a type repeated once per copy needed, and both Match
        /// overloads ignore order. result is the crafted type; onFinish and addCond may be null.
        /// </summary>
        public class ScavCraftingRecipe
        {
            public AbstractPhysicalObject.AbstractObjectType[] items;
            public AbstractPhysicalObject.AbstractObjectType result;
            public Action<AbstractPhysicalObject> onFinish;
            public Func<List<AbstractPhysicalObject>, bool> addCond;

            public ScavCraftingRecipe(AbstractPhysicalObject.AbstractObjectType[] items, AbstractPhysicalObject.AbstractObjectType result, Action<AbstractPhysicalObject> onFinish, Func<List<AbstractPhysicalObject>, bool> addCond)
            {
                this.items = items;
                this.result = result;
                this.onFinish = onFinish;
                this.addCond = addCond;
            }

            /// <summary>
            /// The given types, up to the recipe length, must be the recipe's items, each type as
            /// many times as it is listed; an item beyond the length is ignored.
            /// </summary>
            public bool Match(AbstractPhysicalObject.AbstractObjectType item1, AbstractPhysicalObject.AbstractObjectType item2 = null, AbstractPhysicalObject.AbstractObjectType item3 = null, AbstractPhysicalObject.AbstractObjectType item4 = null)
            {
                // Take(items.Length) drops extra arguments, so a shorter recipe can match a longer
                // call, and a null inside the taken part fails. Unlike the list overload, addCond
                // is not checked. For example, (Rock, FlareBomb, FlareBomb) matches the three-item
                // FlareBomb recipe and, trimmed to (Rock, FlareBomb), the two-item one. (Rock,
                // FlareBomb) fails the three-item recipe because its third slot is null.
                AbstractPhysicalObject.AbstractObjectType[] given = new[] { item1, item2, item3, item4 }.Take(items.Length).ToArray();
                if (given.All(item => item != null && items.Count(value => value.Equals(item)) == given.Count(value => item.Equals(value))))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The inputs' types must be the recipe's items, each type as many times as it is
            /// listed, and addCond, when there is one, must pass for the inputs.
            /// </summary>
            public bool Match(List<AbstractPhysicalObject> checkitems)
            {
                List<AbstractPhysicalObject.AbstractObjectType> matchedItems = new List<AbstractPhysicalObject.AbstractObjectType>();
                foreach(AbstractPhysicalObject obj in checkitems)
                {
                    // An object is rejected once its type already fills every slot the recipe has
                    // for it, so a foreign or surplus item fails at once. The count check after
                    // the loop catches slots left empty. For example, recipe Rock, Rock, Rock with
                    // inputs Rock, Rock passes the loop, but 2 is not 3, so the result is false.
                    // An empty list fails any non-empty recipe.
                    if (items.Count(item => item.Equals(obj.type)) <= matchedItems.Count(item => item.Equals(obj.type)))
                    {
                        return false;
                    }
                    matchedItems.Add(obj.type);
                }
                return matchedItems.Count == items.Length && (addCond == null || addCond(checkitems));
            }
        }


        /// <summary>
        /// Null until InitCraftingRecipes creates it; NewRecipe and both GetRecipe overloads need
        /// it.
        /// </summary>
        public static List<ScavCraftingRecipe> craftingRecipes;



        public static void InitCraftingRecipes()
        {
            // Running this again replaces the whole list, so recipes are not registered twice.
            craftingRecipes = new List<ScavCraftingRecipe>();
            // Three rocks make a spear.
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.Rock }, AbstractPhysicalObject.AbstractObjectType.Spear);

            // Firecracker upgrade of a plain spear. addCond takes the last AbstractSpear among the
            // inputs and refuses one already electric or explosive, and onFinish marks the result
            // explosive if it is an AbstractSpear.
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Spear, AbstractPhysicalObject.AbstractObjectType.FirecrackerPlant, AbstractPhysicalObject.AbstractObjectType.FirecrackerPlant }, AbstractPhysicalObject.AbstractObjectType.Spear, (AbstractPhysicalObject resulting) =>
            {
                AbstractSpear spear = resulting as AbstractSpear;
                if (spear != null)
                {
                    spear.explosive = true;
                }
            },
            (List<AbstractPhysicalObject> items) =>
            {
                AbstractSpear testspear = null;
                foreach (AbstractPhysicalObject obj in items)
                {
                    if (obj is AbstractSpear)
                    {
                        testspear = obj as AbstractSpear;
                    }
                }
                return !testspear.electric && !testspear.explosive;
            });

            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.FirecrackerPlant }, AbstractPhysicalObject.AbstractObjectType.ScavengerBomb);
            // Registered before the two-item Rock and FlareBomb lantern recipe, so GetRecipe(Rock,
            // FlareBomb, FlareBomb) returns this bomb recipe first, though the trimmed type match
            // would also accept the lantern.
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.FlareBomb, AbstractPhysicalObject.AbstractObjectType.FlareBomb }, AbstractPhysicalObject.AbstractObjectType.ScavengerBomb);
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.FlareBomb }, AbstractPhysicalObject.AbstractObjectType.Lantern);

            // A rock with either an overseer carcass or a vulture mask makes a data pearl.
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.OverseerCarcass }, AbstractPhysicalObject.AbstractObjectType.DataPearl);
            NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Rock, AbstractPhysicalObject.AbstractObjectType.VultureMask }, AbstractPhysicalObject.AbstractObjectType.DataPearl);
            // These two spear recipes are added only when ModManager.MSC is set.
            if (ModManager.MSC)
            {
                // Two jellyfish, or one flare bomb in the next recipe, turn a plain spear into an
                // electric spear with electricCharge 3, under the same plain-spear check.
                NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Spear, AbstractPhysicalObject.AbstractObjectType.JellyFish, AbstractPhysicalObject.AbstractObjectType.JellyFish }, AbstractPhysicalObject.AbstractObjectType.Spear,
                    (AbstractPhysicalObject resulting) =>
                    {
                        AbstractSpear spear = resulting as AbstractSpear;
                        if (spear != null)
                        {
                            spear.electric = true;
                            spear.electricCharge = 3;
                        }
                    },
                    (List<AbstractPhysicalObject> items) =>
                    {
                        AbstractSpear testspear = null;
                        foreach (AbstractPhysicalObject obj in items)
                        {
                            if (obj is AbstractSpear)
                            {
                                testspear = obj as AbstractSpear;
                            }
                        }
                        return !testspear.electric && !testspear.explosive;
                    });
                NewRecipe(new AbstractPhysicalObject.AbstractObjectType[] { AbstractPhysicalObject.AbstractObjectType.Spear, AbstractPhysicalObject.AbstractObjectType.FlareBomb }, AbstractPhysicalObject.AbstractObjectType.Spear,
                    (AbstractPhysicalObject resulting) =>
                    {
                        AbstractSpear spear = resulting as AbstractSpear;
                        if (spear != null)
                        {
                            spear.electric = true;
                            spear.electricCharge = 3;
                        }
                    },
                    (List<AbstractPhysicalObject> items) =>
                    {
                        AbstractSpear testspear = null;
                        foreach (AbstractPhysicalObject obj in items)
                        {
                            if (obj is AbstractSpear)
                            {
                                testspear = obj as AbstractSpear;
                            }
                        }
                        return !testspear.electric && !testspear.explosive;
                    });
            }
        }

        /// <summary>
        /// Appends in call order, which is the order GetRecipe tries recipes. The number logged is
        /// the total recipe count after adding.
        /// </summary>
        public static void NewRecipe(AbstractPhysicalObject.AbstractObjectType[] items, AbstractPhysicalObject.AbstractObjectType result, Action<AbstractPhysicalObject> onFinish = null, Func<List<AbstractPhysicalObject>, bool> addCond = null)
        {
            craftingRecipes.Add(new ScavCraftingRecipe(items, result, onFinish, addCond));
            Main.CustomLog("Registered New Recipe: " + craftingRecipes.Count.ToString() + " Items, Result: " + result?.ToString());
        }

        /// <summary>
        /// Type-based lookup: returns the first recipe whose trimmed type match passes, without
        /// addCond, or null if none.
        /// </summary>
        public static ScavCraftingRecipe GetRecipe(AbstractPhysicalObject.AbstractObjectType item1, AbstractPhysicalObject.AbstractObjectType item2 = null, AbstractPhysicalObject.AbstractObjectType item3 = null, AbstractPhysicalObject.AbstractObjectType item4 = null)
        {
            foreach (ScavCraftingRecipe recipe in craftingRecipes)
            {
                if (recipe.Match(item1, item2, item3, item4))
                {
                    return recipe;
                }
            }
            return null;
        }
        /// <summary>
        /// Object-based lookup: returns the first recipe whose types and addCond both pass for
        /// these objects, or null if none.
        /// </summary>
        public static ScavCraftingRecipe GetRecipe(List<AbstractPhysicalObject> items)
        {
            foreach (ScavCraftingRecipe recipe in craftingRecipes)
            {
                if (recipe.Match(items))
                {
                    return recipe;
                }
            }
            return null;
        }
    }
}
