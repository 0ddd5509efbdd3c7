// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>One tab of a mod's options page and the elements on it.</summary>
    public partial class OpTab
    {
        public OptionInterface owner;
        public string name;
        public Color colorButton = new Color(0.66f, 0.66f, 0.66f);
        public List<UIelement> items = new List<UIelement>();

        public OpTab(OptionInterface owner, string name = "")
        {
            this.owner = owner;
            this.name = name;
        }

        public void AddItems(params UIelement[] elements)
        {
            foreach (UIelement e in elements)
            {
                if (e == null || items.Contains(e)) continue;
                items.Add(e);
                e.tab = this;
            }
        }
    }
}
