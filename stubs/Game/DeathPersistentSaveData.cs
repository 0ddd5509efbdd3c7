// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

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
}
