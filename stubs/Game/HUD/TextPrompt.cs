// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

namespace HUD
{
    /// <summary>Tutorial and info messages shown one after another at the bottom of the screen.</summary>
    public partial class TextPrompt : HudPart
    {
        public List<Message> messages = new List<Message>();

        public TextPrompt(HUD hud) : base(hud) { }

        /// <summary>Queues a message: shown after wait ticks, for time ticks.</summary>
        public void AddMessage(string text, int wait, int time, bool darken, bool hideHud)
        {
            messages.Add(new Message(text, wait, time, darken, hideHud));
        }

        /// <summary>Counts the first message down and drops it when its time is up.</summary>
        public override void Update()
        {
            if (messages.Count == 0) return;
            Message m = messages[0];
            if (m.wait > 0) m.wait--;
            else if (m.time > 0) m.time--;
            else messages.RemoveAt(0);
        }

        public partial class Message
        {
            public string text;
            public int wait;
            public int time;
            public bool darken;
            public bool hideHud;

            public Message(string text, int wait, int time, bool darken, bool hideHud)
            {
                this.text = text;
                this.wait = wait;
                this.time = time;
                this.darken = darken;
                this.hideHud = hideHud;
            }
        }
    }
}
