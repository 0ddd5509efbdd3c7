// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SSOracleBehavior
{
    /// <summary>A sub-behaviour that talks: through the owner's dialog box and voice, and with a conversation id.</summary>
    public partial class ConversationBehavior : SubBehavior
    {
        public Conversation.ID convoID;
        /// <summary>Which line of a scripted talk comes next, and ticks to wait before it.</summary>
        public int communicationIndex;
        public int communicationPause;

        public ConversationBehavior() { }

        public ConversationBehavior(SSOracleBehavior owner, SubBehavID ID, Conversation.ID convoID) : base(owner, ID)
        {
            this.convoID = convoID;
        }

        public global::HUD.DialogBox dialogBox => owner.dialogBox;
        public ChunkSoundEmitter voice
        {
            get => owner.voice;
            set => owner.voice = value;
        }

        public string Translate(string s) => owner.Translate(s);
    }
}
