// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Conversation
{
    /// <summary>A line of text, left on screen for textLinger extra ticks.</summary>
    public partial class TextEvent : DialogueEvent
    {
        public string text;
        public int textLinger;

        public TextEvent(Conversation owner, int initialWait, string text, int textLinger) : base(owner, initialWait)
        {
            this.text = text;
            this.textLinger = textLinger;
        }

        public override void Activate()
        {
            if (owner.dialogBox != null) owner.dialogBox.NewMessage(text, textLinger);
        }
    }
}
