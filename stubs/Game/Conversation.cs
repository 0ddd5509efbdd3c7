// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>
/// A scripted conversation: a queue of events, each started after its wait. A text event puts its
/// line in the dialog box; the conversation ends (is slated for deletion) when the queue is empty.
/// </summary>
public partial class Conversation
{
    public ID id;
    public global::HUD.DialogBox dialogBox;
    public List<DialogueEvent> events = new List<DialogueEvent>();
    public bool slatedForDeletion;

    public Conversation(ID id, global::HUD.DialogBox dialogBox)
    {
        this.id = id;
        this.dialogBox = dialogBox;
    }

    public void Destroy()
    {
        slatedForDeletion = true;
    }

    public void Update()
    {
        if (slatedForDeletion) return;
        if (events.Count == 0)
        {
            Destroy();
            return;
        }
        DialogueEvent e = events[0];
        e.age++;
        if (e.age > e.initialWait)
        {
            e.Activate();
            events.RemoveAt(0);
        }
    }

    /// <summary>One step of a conversation.</summary>
    public partial class DialogueEvent
    {
        public Conversation owner;
        public int initialWait;
        public int age;

        public DialogueEvent(Conversation owner, int initialWait)
        {
            this.owner = owner;
            this.initialWait = initialWait;
        }

        public virtual void Activate() { }
    }

    public partial class ID : ExtEnum<ID>
    {
        public ID(string value, bool register = false) : base(value, register) { }
        public static readonly ID Pebbles_White = new ID("Pebbles_White", true);
    }
}
