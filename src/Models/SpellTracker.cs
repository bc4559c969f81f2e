/*
 * SQLite row keyed by Name that stores prepared spells as a JSON int array string, keeps a parsed
 * copy in PreparedSpells, and holds ten cast counters.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace CCforPathfinder.Models
{
    public class SpellTracker
    {
        private String preparedSpellsString;

        [PrimaryKey]
        public String Name { get; set; }

        /// <summary>
        /// Only this string is stored, and its setter parses it into PreparedSpells, so loading a
        /// row fills the array. Changing PreparedSpells alone leaves this string as it was.
        /// </summary>
        public String PreparedSpellsString
        {
            get
            {
                return preparedSpellsString;
            }

            set
            {
                preparedSpellsString = value;
                PreparedSpells = JsonConvert.DeserializeObject<int[]>(value);
            }

        }

        /// <summary>
        /// SQLite skips this property; its one source from the store is the PreparedSpellsString
        /// setter.
        /// </summary>
        [Ignore]
        public int[] PreparedSpells { get; set; }

        public int SpellCasts0 { get; set; }
        public int SpellCasts1 { get; set; }
        public int SpellCasts2 { get; set; }
        public int SpellCasts3 { get; set; }
        public int SpellCasts4 { get; set; }
        public int SpellCasts5 { get; set; }
        public int SpellCasts6 { get; set; }
        public int SpellCasts7 { get; set; }
        public int SpellCasts8 { get; set; }
        public int SpellCasts9 { get; set; }
    }
}
