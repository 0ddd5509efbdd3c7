using System;
using System.Collections.Generic;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Runs the plug-in the way the game does. Arguments: mods=a,b (other active mods) and
    /// name=value (an option set in the options menu). Each line of standard input is one tick of
    /// player 1's controller (see GameHost.ParseInput).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var mods = new List<string>();
            var options = new List<KeyValuePair<string, string>>();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (eq <= 0) { Console.Error.WriteLine($"expected name=value, got '{arg}'"); return 2; }
                string name = arg.Substring(0, eq), value = arg.Substring(eq + 1);
                if (name == "mods") mods.AddRange(value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                else options.Add(new KeyValuePair<string, string>(name, value));
            }

            var host = new GameHost();
            host.Start(mods);
            host.OpenOptions();
            try
            {
                foreach (var option in options) host.SetOption(option.Key, option.Value);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                host.Stop();
                return 2;
            }
            Console.Write(host.DescribeOptions());

            host.StartStory();
            Console.WriteLine(host.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Player.InputPackage input;
                try { input = GameHost.ParseInput(line); }
                catch (FormatException e) { Console.Error.WriteLine(e.Message); continue; }
                host.Tick(input);
                Console.WriteLine(host.Describe());
            }
            host.Stop();
            return 0;
        }
    }
}
