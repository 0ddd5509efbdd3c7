// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>The part of a save that is kept even when the slugcat dies: karma, the mark, tutorials seen, dead iterators.</summary>
public partial class DeathPersistentSaveData
{
    public int karma;
    public int karmaCap;
    public bool theMark;
    public bool ripPebbles;
    public bool ripMoon;
    /// <summary>Tutorial messages already shown.</summary>
    public List<Tutorial> tutorialMessages = new List<Tutorial>();

    /// <summary>Marks a tutorial as shown (true) or not shown (false).</summary>
    public void SetTutorialValue(Tutorial tutorial, bool value)
    {
        if (value)
        {
            if (!tutorialMessages.Contains(tutorial)) tutorialMessages.Add(tutorial);
        }
        else
        {
            tutorialMessages.Remove(tutorial);
        }
    }

    /// <summary>
    /// The data as text (the format <see cref="FromString"/> reads): entries "KEY&lt;dpB&gt;value" joined by
    /// "&lt;dpA&gt;", the tutorials shown as their names joined by ",".
    /// </summary>
    public string SaveToString()
    {
        return "KARMA<dpB>" + karma + "<dpA>KARMACAP<dpB>" + karmaCap + "<dpA>HASTHEMARK<dpB>" + theMark + "<dpA>RIPPEBBLES<dpB>" + ripPebbles
            + "<dpA>RIPMOON<dpB>" + ripMoon + "<dpA>TUTMESSAGES<dpB>" + string.Join(",", tutorialMessages) + "<dpA>";
    }

    /// <summary>Reads the data from its text; unknown entries are skipped.</summary>
    public void FromString(string s)
    {
        foreach (string entry in Regex.Split(s, "<dpA>"))
        {
            string[] kv = Regex.Split(entry, "<dpB>");
            if (kv.Length < 2) continue;
            switch (kv[0])
            {
                case "KARMA": int.TryParse(kv[1], out karma); break;
                case "KARMACAP": int.TryParse(kv[1], out karmaCap); break;
                case "HASTHEMARK": bool.TryParse(kv[1], out theMark); break;
                case "RIPPEBBLES": bool.TryParse(kv[1], out ripPebbles); break;
                case "RIPMOON": bool.TryParse(kv[1], out ripMoon); break;
                case "TUTMESSAGES": foreach (string t in kv[1].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)) SetTutorialValue(new Tutorial(t), true); break;
            }
        }
    }
}
