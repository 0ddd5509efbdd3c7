// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

namespace HUD
{
    /// <summary>The box iterators speak in: messages shown one after another.</summary>
    public partial class DialogBox : HudPart
    {
        public List<Message> messages = new List<Message>();

        public DialogBox(HUD hud) : base(hud) { }

        /// <summary>Queues a line; it stays extraLinger ticks longer than its reading time.</summary>
        public void NewMessage(string text, int extraLinger)
        {
            messages.Add(new Message(text, extraLinger));
        }

        public partial class Message
        {
            public string text;
            public int linger;

            public Message(string text, int linger)
            {
                this.text = text;
                this.linger = linger;
            }
        }
    }
}
