using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Menu.Remix.MixedUI;
using QuasaRen;
using RWCustom;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host game's part: loads the plug-in as the loader does, starts the mods, opens the
    /// options menu, and runs a story session one tick at a time. Tests start the plug-in through
    /// this class too.
    /// </summary>
    public class GameHost
    {
        public const string ModId = "prisator.parasitescug";

        public Main Plugin { get; private set; }
        public RainWorld RainWorld { get; private set; }
        public RainWorldGame Game { get; private set; }
        public OptionInterface Options { get; private set; }
        public int TickCount { get; private set; }

        /// <summary>The plug-in's own folder, where the game finds its files.</summary>
        public static string ModFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !Directory.Exists(Path.Combine(dir, "mod")))
                dir = Path.GetDirectoryName(dir);
            return dir == null ? "mod" : Path.Combine(dir, "mod");
        }

        /// <summary>Creates the plug-in and runs the game's mod start with it and the named mods active.</summary>
        public void Start(IEnumerable<string> otherMods = null)
        {
            Plugin = new Main();
            Plugin.OnEnable();
            ModManager.ActiveMods.Clear();
            ModManager.ActiveMods.Add(new ModManager.Mod { id = ModId, name = "Parasitic Slugcat", path = ModFolder() });
            foreach (string id in otherMods ?? Enumerable.Empty<string>())
                ModManager.ActiveMods.Add(new ModManager.Mod { id = id, name = id });
            RainWorld = new RainWorld();
            Custom.rainWorld = RainWorld;
            RainWorld.OnModsInit();
            RainWorld.PostModsInit();
        }

        /// <summary>Opens the registered options interface as the options menu does.</summary>
        public OptionInterface OpenOptions()
        {
            Options = MachineConnector.GetRegisteredOI(ModId);
            Options.Initialize();
            return Options;
        }

        /// <summary>Each tab with its controls and their values, one line each.</summary>
        public string DescribeOptions()
        {
            var text = new StringBuilder();
            foreach (OpTab tab in Options.Tabs)
            {
                text.AppendLine($"[tab {tab.name}]");
                foreach (UIelement element in tab.items)
                {
                    if (element is OpLabel label) text.AppendLine($"  label    {label.text}");
                    else if (element is UIconfig control) text.AppendLine($"  {element.GetType().Name,-8} {control.cfgEntry.key} = {control.value}");
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Sets an option through its control in the menu, as a player would. A wrong name or value
        /// throws an ArgumentException whose message names the options or the values taken.
        /// </summary>
        public void SetOption(string key, string value)
        {
            UIconfig[] controls = Options.Tabs.SelectMany(t => t.items).OfType<UIconfig>().ToArray();
            UIconfig control = controls.FirstOrDefault(c => c.cfgEntry.key == key)
                ?? throw new ArgumentException($"no option named {key}; the options are {string.Join(", ", controls.Select(c => c.cfgEntry.key))}");
            try { control.value = value; }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                throw new ArgumentException($"{key} takes {(control is OpCheckBox ? "true or false" : "a value like " + control.cfgEntry.defaultValue)}, not '{value}'");
            }
        }

        /// <summary>
        /// Starts a story session as the plug-in's slugcat in one room that the host builds, with
        /// player 1 in it: a new game at the given cycle, or, with continueSave, the game saved when
        /// the last cycle was won.
        /// </summary>
        public void StartStory(int cycle = 0, int width = 80, int height = 40, bool continueSave = false)
        {
            RainWorld.progression.miscProgressionData.currentlySelectedSinglePlayerSlugcat = Main.parasitename;
            if (!continueSave) RainWorld.progression.savedGame = "";
            Game = new RainWorldGame(RainWorld.processManager);
            if (!continueSave) Game.GetStorySession.saveState.cycleNumber = cycle;
            World world = new World(Game, new Region("EX"), "EX");
            AbstractRoom room = new AbstractRoom("EX_A01", new int[0], 0, -1, -1, -1) { size = new IntVector2(width, height), world = world };
            world.abstractRooms = new[] { room };
            world.region.mirosBirdRooms.Add(room.name);
            world.firstRoomIndex = 0;
            Game.world = world;
            world.ActivateRoom(room);
            for (int x = 0; x < width; x++)
                room.realizedRoom.Tiles[x, 0].Terrain = Room.Tile.TerrainType.Solid;

            AbstractCreature player = new AbstractCreature(world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, new WorldCoordinate(room.index, 20, 2, -1), new EntityID(-1, 0));
            player.state = new PlayerState(player, 0, Main.parasitename, false);
            Game.session.Players.Add(player);
            room.AddEntity(player);
            player.RealizeInRoom();
            Game.cameras[0].followAbstractCreature = player;
            Game.cameras[0].MoveCamera(room.realizedRoom, 0);
            Game.cameras[0].FireUpSinglePlayerHUD(player.realizedCreature as Player);
            TickCount = 0;
        }

        /// <summary>
        /// Reads one line of controller input: L R U D for the stick, J jump, T throw, P pick up,
        /// M map, separated by spaces (an empty line is no input).
        /// </summary>
        public static Player.InputPackage ParseInput(string line)
        {
            var input = new Player.InputPackage();
            foreach (string key in (line ?? "").ToUpperInvariant().Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                switch (key)
                {
                    case "L": input.x -= 1; break;
                    case "R": input.x += 1; break;
                    case "U": input.y += 1; break;
                    case "D": input.y -= 1; break;
                    case "J": input.jmp = true; break;
                    case "T": input.thrw = true; break;
                    case "P": input.pckp = true; break;
                    case "M": input.mp = true; break;
                    default: throw new FormatException($"unknown input key '{key}'; the keys are L R U D J T P M, separated by spaces");
                }
            }
            input.analogueDir = new Vector2(input.x, input.y);
            return input;
        }

        /// <summary>Runs one tick of the game loop with player 1's controller input.</summary>
        public void Tick(Player.InputPackage input)
        {
            RWInput.SetPlayerInput(0, input);
            Game.Update();
            TickCount++;
        }

        public AbstractCreature Player1 => Game.Players[0];

        /// <summary>The creature player 1 controls, or null.</summary>
        public AbstractCreature Host => Main.isParasitizing(Player1) ? Player1.vars().controlling : null;

        /// <summary>One line: the tick, what player 1 is doing and what its host is doing.</summary>
        public string Describe()
        {
            AbstractCreature p = Player1;
            string player = $"player room={(p.Room == null ? "-" : p.Room.name)} pos={Position(p)} dead={p.state.dead} parasitizing={Main.isParasitizing(p)}";
            AbstractCreature host = Host;
            string hosted = host == null ? "host=none"
                : $"host={host.creatureTemplate.type} pos={Position(host)} vel={Velocity(host)} food={host.vars().food}";
            return $"tick {TickCount}: {player} {hosted}";
        }

        static string Position(AbstractCreature c) =>
            c.realizedCreature != null && c.realizedCreature.bodyChunks.Length > 0
                ? Format(c.realizedCreature.mainBodyChunk.pos)
                : $"({c.pos.x},{c.pos.y})";

        static string Velocity(AbstractCreature c) =>
            c.realizedCreature != null && c.realizedCreature.bodyChunks.Length > 0 ? Format(c.realizedCreature.mainBodyChunk.vel) : "-";

        static string Format(Vector2 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.0},{1:0.0})", v.x, v.y);

        /// <summary>Closes the plug-in as the loader does when the game quits.</summary>
        public void Stop() => Plugin.OnDisable();
    }
}
