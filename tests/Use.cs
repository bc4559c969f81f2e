using System;
using System.IO;
using System.Linq;
using CCforPathfinder.Models;
using Host;
using Newtonsoft.Json;
using Xunit;

// The app keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CCforPathfinder.Tests
{
    /// <summary>
    /// Starts the app through the host and reads its screen. Filling the spell table takes
    /// seconds, so it is filled once and each test starts on a copy of that file.
    /// </summary>
    static class Use
    {
        static string filled;

        public static string NewFile() => Path.Combine(Directory.CreateTempSubdirectory("ccfp").FullName, "app.db3");

        public static void Start()
        {
            if (filled == null)
                Phone.Start(filled = NewFile());
            var copy = NewFile();
            File.Copy(filled, copy);
            Phone.Start(copy);
        }

        public static string Page => Phone.CurrentPage.GetType().Name;

        public static string[] Lines() => Phone.Screen().TrimEnd('\n').Split('\n');

        public static string[] Rows() => Lines().Where(l => l.StartsWith("[r")).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();

        /// <summary>
        /// The line shown right after a caption, as a value follows its caption on a spell page.
        /// </summary>
        public static string After(string caption) => Lines().SkipWhile(l => l != caption).ElementAt(1);

        public static string Row(Spell spell) => spell.Name + " | " + spell.ShortDescription;

        /// <summary>
        /// What a step writes to the console, with the user's answer to any question it asks.
        /// </summary>
        public static string Said(Action step, string answer = "")
        {
            var output = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            Console.SetIn(new StringReader(answer));
            try
            {
                step();
            }
            finally
            {
                Console.SetOut(output);
            }
            return said.ToString();
        }

        /// <summary>
        /// Stores a character with the given spell IDs prepared and opens the list of characters.
        /// </summary>
        public static void Character(string name, params int[] prepared)
        {
            var slots = Enumerable.Repeat(-1, 40).ToArray();
            prepared.CopyTo(slots, 0);
            App.Database.InsertAsync(new SpellTracker { Name = name, PreparedSpellsString = JsonConvert.SerializeObject(slots) }).Wait();
            Phone.Click(2);
        }

        public static SpellTracker Stored(string name) => App.Database.GetAsync<SpellTracker>(t => t.Name == name).Result;
    }
}
