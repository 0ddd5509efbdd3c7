// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using Menu.Remix.MixedUI;

/// <summary>
/// A mod's options: its configurables (made through <see cref="config"/>) and the tabs its
/// options page shows, which <see cref="Initialize"/> builds.
/// </summary>
public partial class OptionInterface
{
    public OpTab[] Tabs = new OpTab[0];
    public ConfigHolder config;

    public OptionInterface()
    {
        config = new ConfigHolder(this);
    }

    public virtual void Initialize() { }
    public virtual void Update() { }

    /// <summary>The configurables of one options interface, by key.</summary>
    public partial class ConfigHolder
    {
        public OptionInterface owner;
        public Dictionary<string, ConfigurableBase> configurables = new Dictionary<string, ConfigurableBase>();

        public ConfigHolder(OptionInterface owner)
        {
            this.owner = owner;
        }

        /// <summary>Makes a configurable with this key and default value and keeps it.</summary>
        public Configurable<T> Bind<T>(string key, T defaultValue, ConfigurableInfo info = null)
        {
            Configurable<T> c = new Configurable<T>(owner, key, defaultValue, info);
            configurables[key] = c;
            return c;
        }
    }
}
