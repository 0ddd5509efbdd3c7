/*
 * Builds the mod's Remix options screen. The constructor binds every setting to a saved
 * configurable, and Initialize lays out two tabs of checkboxes, text boxes and labels. The helpers
 * stage each widget in the shared static elements list. DrawAllOptions moves the staged widgets
 * onto one tab and clears the list, so each tab gets only what was built since the last flush.
 * Widgets flagged as cheat, and the second tab's button, are tinted with cheatclr.
 */
using Menu.Remix.MixedUI;
using UnityEngine;
using System.Collections.Generic;

namespace QuasaRen
{
	public class ConfigStuff : OptionInterface
	{
		/// <summary>
		/// Staging buffer shared by every helper. It is null until Initialize assigns it, so
		/// calling a helper earlier throws a NullReferenceException on Add.
		/// </summary>
		public static List<UIelement> elements;
		public readonly Configurable<bool> randomKnowledge;
		public readonly Configurable<bool> revivalStun;
		public readonly Configurable<bool> slugpupSpawns;
		public readonly Configurable<bool> lizardsInstaKill;
		public readonly Configurable<bool> dllCanBePossessed;
		public readonly Configurable<bool> noBiteAttraction;
		public readonly Configurable<bool> controlMapCustomText;
		public readonly Configurable<bool> tweakedLizardMovement;
		public readonly Configurable<bool> creaturesHarmPlayers;
		public readonly Configurable<bool> noPlayerArrows;
		public readonly Configurable<bool> noBlindness2;
		public readonly Configurable<bool> nodeaf;
		public readonly Configurable<bool> noFriendlyFire;
		public readonly Configurable<bool> UICreatureDens;
		public readonly Configurable<bool> vultureGates;
		public readonly Configurable<bool> vultureAllRoomExits;
		public readonly Configurable<bool> mirosBirdRoomTransition;
		public readonly Configurable<bool> nostrongbiteforces;
		public readonly Configurable<bool> controlOnConsumption;
		public readonly Configurable<bool> safariVultureFlight;
		public readonly Configurable<bool> infiniteControlTime;
		public readonly Configurable<bool> freeControl;
		public readonly Configurable<string> creatureLock;
		public readonly Configurable<int> creatureLockID;

		/// <summary>
		/// Tint shared by the second tab's button and by every widget passed cheat = true, so
		/// changing it recolours all of them together.
		/// </summary>
		public Color cheatclr = new Color(0.85f, 0.35f, 0.4f);

		/// <summary>
		/// Each Bind call ties a field to its stored key and default. The key string, not the field
		/// name, is what identifies the saved value, so renaming a key drops whatever users had
		/// stored under it.
		/// </summary>
		public ConfigStuff(Main modInstance)
		{
			randomKnowledge = config.Bind<bool>("randomKnowledge", true, ConfigDescription());
			revivalStun = config.Bind<bool>("revivalStun", true, ConfigDescription());
			slugpupSpawns = config.Bind<bool>("slugpupSpawns", true, ConfigDescription());
			lizardsInstaKill = config.Bind<bool>("lizardsInstaKill", false, ConfigDescription());
			dllCanBePossessed = config.Bind<bool>("dllCanBePossessed", false, ConfigDescription());
			noBiteAttraction = config.Bind<bool>("noBiteAttraction", false, ConfigDescription());
			controlMapCustomText = config.Bind<bool>("controlMapCustomText", true, ConfigDescription());
			tweakedLizardMovement = config.Bind<bool>("tweakedLizardMovement", true, ConfigDescription());
			creaturesHarmPlayers = config.Bind<bool>("creaturesHarmPlayers", false, ConfigDescription());
			noPlayerArrows = config.Bind<bool>("noPlayerArrows", false, ConfigDescription());
			noBlindness2 = config.Bind<bool>("noBlindness2", false, ConfigDescription());
			nodeaf = config.Bind<bool>("nodeaf", false, ConfigDescription());
			vultureGates = config.Bind<bool>("vultureGates", false, ConfigDescription());
			// The stored key here is "vultureRoomExits", which differs from the field name; the
			// two must not be assumed to match.
			vultureAllRoomExits = config.Bind<bool>("vultureRoomExits", false, ConfigDescription());
			mirosBirdRoomTransition = config.Bind<bool>("mirosBirdRoomTransition", false, ConfigDescription());
			controlOnConsumption = config.Bind<bool>("controlOnConsumption", false, ConfigDescription());
			safariVultureFlight = config.Bind<bool>("safariVultureFlight", false, ConfigDescription());
			nostrongbiteforces = config.Bind<bool>("nostrongbiteforces", false, ConfigDescription());
			infiniteControlTime = config.Bind<bool>("infiniteControlTime", false, ConfigDescription());
			freeControl = config.Bind<bool>("freeControl", false, ConfigDescription());
			noFriendlyFire = config.Bind<bool>("noFriendlyFire", false, ConfigDescription());
			UICreatureDens = config.Bind<bool>("UICreatureDens", false, ConfigDescription());
			creatureLock = config.Bind<string>("creatureLock", "", ConfigDescription());
			creatureLockID = config.Bind<int>("creatureLockID", -1, ConfigDescription());
		}

		/// <summary>
		/// Replaces the tab array and starts a fresh elements list on each call, so earlier widgets
		/// are not carried into the new tabs.
		/// </summary>
		public override void Initialize()
		{
			OpTab opTab = new OpTab(this, "Options");
			OpTab opTab2 = new OpTab(this, "Red Options");
			opTab2.colorButton = cheatclr;
			Tabs = new OpTab[2] { opTab, opTab2 };
			elements = new List<UIelement>();

			// The first column sits at x = 25 with rows stepping down 30 from 500 to 230. The
			// second column sits at x = 300 with rows at 500, 470, 440, 410 and 380.
			BigText(25f, 550f, "Options");
			CheckBox(creaturesHarmPlayers, 25f, 500f, "Creatures Harm Players", "Toggles whether creatures controlled by a parasite can harm players, including slugpups");
			CheckBox(randomKnowledge, 25f, 470f, "Random creature knowledge", "Creatures will randomly be afraid of you, ignore you or kill you with no interest in consuming you");
			CheckBox(revivalStun, 25f, 440f, "Spasms after revival", "Enables the stun and spasms after reviving creatures");
			CheckBox(slugpupSpawns, 25f, 410f, "Slugpups can spawn", "Allows slugpups to spawn in the Parasite's campaign, maximum of 3");
			CheckBox(lizardsInstaKill, 25f, 380f, "Lizards eat you quicker", "Makes lizards kill you immediately when they bite you (does not apply while malnourished), this may apply to other creatures aswell");
			CheckBox(noBiteAttraction, 25f, 350f, "No Bite Attraction", "Disables the bite attraction that controlled lizards have");
			CheckBox(tweakedLizardMovement, 25f, 320f, "Tweaked Lizard Movement", "Modifies Lizard movement to go faster on flat areas");
			CheckBox(noPlayerArrows, 25f, 290f, "No Player Arrows", "Removes the arrows that point towards controlled creatures");
			CheckBox(noBlindness2, 25f, 260f, "No Darkness", "Disables the darkness applied when playing as blind creatures");
			CheckBox(safariVultureFlight, 25f, 230f, "Old Vulture Flight", "Makes controlled Vultures use normal safari flight");
			CheckBox(nodeaf, 300f, 500f, "No Deafness", "Disables creature deafening if the creature in question cannot hear sounds (does not make sounds visible to them if blind)");
			CheckBox(noFriendlyFire, 300f, 470f, "No Friendly Fire", "Solely disables spears from hitting parasite controlled creatures, automatically disabled in Arena");
			CheckBox(UICreatureDens, 300f, 440f, "UI Creature Dens", "Makes creature dens use (the old) UI dens as opposed to actual rooms");
			// TextBox puts its label to the right of the box: with x = 300 and width 200, the
			// label lands at 300 + 200 + 10 = 510.
			TextBox(creatureLock, 300f, 410f, 200f, "Creature Lock", "Forces parasitic players to use this creature only (Disables creature bursting / auto burst and other changes)");
			TextBox(creatureLockID, 300f, 380f, 120f, "Creature Lock ID", "The ID to be used for the creature spawned by creature lock");

			// Flushing here hands every widget built so far to the first tab and empties the list.
			// The second tab's widgets are then built from scratch; without this flush they would
			// join the first tab's batch.
			DrawAllOptions(opTab);
			// Same position as the first tab's heading, which works because this label goes on a
			// different tab.
			BigText(25f, 550f, "Balance Modifiers", true);

			// A running y keeps rows 30 apart. The eight checkboxes land at 500, 470, 440, 410,
			// 380, 350, 320 and 290.
			float y = 500f;
			CheckBox(controlOnConsumption, 25f, y, "Control on death", "Allows you to take control of creatures after being killed / consumed", true);
			y -= 30f;
			CheckBox(dllCanBePossessed, 25f, y, "Restricted creatures can be controlled", "Allows you to take control of certain creatures after being consumed by them (Requires Control on death for some)", true);
			y -= 30f;
			CheckBox(vultureGates, 25f, y, "Vultures can use Karma Gates", "Toggles whether Vultures and their variants can use karma gates", true);
			y -= 30f;
			CheckBox(vultureAllRoomExits, 25f, y, "Vultures can use Room Transitions", "Toggles whether Vultures and their variants can use room transitions, requires the above option to be on", true);
			y -= 30f;
			CheckBox(mirosBirdRoomTransition, 25f, y, "Miros birds can use Room Transitions", "Toggles whether Miros birds can use room transitions", true);
			y -= 30f;
			CheckBox(nostrongbiteforces, 25f, y, "No Strong Bite Forces", "Toggles whether creatures with powerful enough bite forces can kill you (Requires Control on death)", true);
			y -= 30f;
			CheckBox(infiniteControlTime, 25f, y, "Infinite Control Time", "Disables creature sickness after numerous cycles of using one, allowing for continuous use", true);
			y -= 30f;
			CheckBox(freeControl, 25f, y, "Costless Revival", "Removes food removal of a creature when reviving one, allowing for repeated uses (does not affect reviving creatures that have been eaten)", true);
			// Final flush puts the balance widgets on the red tab and leaves elements empty.
			DrawAllOptions(opTab2);
		}

		public override void Update()
		{
		}

		/// <summary>
		/// Builds a new ConfigurableInfo with the same text for every binding. The tooltips players
		/// see come from each widget's description, not from this.
		/// </summary>
		private ConfigurableInfo ConfigDescription()
		{
			return new ConfigurableInfo("");
		}

		/// <summary>
		/// Adds the box and its label to elements in that order. The label sits 40 units right of
		/// the box on the same y; for example, a box at x = 25 gets its label at 65. The
		/// description is set only on the box, so the label has no tooltip.
		/// </summary>
		private void CheckBox(Configurable<bool> configurable, float posX, float posY, string name, string description, bool cheat=false)
		{
			OpCheckBox opCheckBox = new OpCheckBox(configurable, posX, posY);
			OpLabel label = new OpLabel(posX + 40f, posY, name, false);
			opCheckBox.description = description;
			elements.Add(opCheckBox);
			elements.Add(label);
			// For cheat rows, both the box edge and the label text take cheatclr so they stand out
			// from normal options.
			if (cheat)
			{
				opCheckBox.colorEdge = cheatclr;
				label.color = cheatclr;
			}
		}

		/// <summary>
		/// The true argument to OpLabel selects the large text style used for headings. The cheat
		/// tint works the same way as in CheckBox.
		/// </summary>
		private void BigText(float posX, float posY, string text, bool cheat = false)
		{
			OpLabel item = new OpLabel(posX, posY, text, true);
			if (cheat)
			{
				item.color = cheatclr;
			}
			elements.Add(item);
		}

		/// <summary>
		/// String overload. It matches the int overload below except for the configurable's type,
		/// so layout changes must be made in both.
		/// </summary>
		private void TextBox(Configurable<string> configurable, float posX, float posY, float sizeX, string name, string description)
		{
			OpTextBox opTextBox = new OpTextBox(configurable, new Vector2(posX, posY), sizeX);
			opTextBox.description = description;
			elements.Add(opTextBox);
			elements.Add(new OpLabel(posX + sizeX + 10, posY, name));
		}

		/// <summary>
		/// Int overload used for creatureLockID. The label sits 10 units past the box's right edge:
		/// 300 + 120 + 10 = 430.
		/// </summary>
		private void TextBox(Configurable<int> configurable, float posX, float posY, float sizeX, string name, string description)
		{
			OpTextBox opTextBox = new OpTextBox(configurable, new Vector2(posX, posY), sizeX);
			opTextBox.description = description;
			elements.Add(opTextBox);
			elements.Add(new OpLabel(posX + sizeX + 10, posY, name));
		}

		private void DrawAllOptions(OpTab opTab)
		{
			// ToArray copies the list into a new array, so the Clear that follows empties only the
			// staging list and not the items just added to the tab.
			opTab.AddItems(elements.ToArray());
			elements.Clear();
		}
	}
}
