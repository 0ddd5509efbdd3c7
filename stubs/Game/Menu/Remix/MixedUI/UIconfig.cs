// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>An element that shows and edits a configurable's value.</summary>
    public partial class UIconfig : UIelement
    {
        public ConfigurableBase cfgEntry;

        public UIconfig(ConfigurableBase config, Vector2 pos, Vector2 size) : base(pos, size)
        {
            cfgEntry = config;
        }

        /// <summary>The control's value as the menu shows it; setting it writes the configurable.</summary>
        public string value
        {
            get => cfgEntry.BoxedValue == null ? "" : System.Convert.ToString(cfgEntry.BoxedValue, System.Globalization.CultureInfo.InvariantCulture);
            set => cfgEntry.BoxedValue = value;
        }
    }
}
