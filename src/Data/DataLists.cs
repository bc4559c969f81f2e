/*
 * Fixed lookup data for selection lists, holding spellcasting class names and spell levels. The
 * arrays are field initializers, so each DataLists instance gets its own copies.
 */
using CCforPathfinder.Models;

namespace CCforPathfinder.Data
{
    public class DataLists
    {
        /// <summary>
        /// Kept alphabetical. An entry with a slash, such as "Cleric/Oracle", is a single choice,
        /// and ClassCell shows its Name as written.
        /// </summary>
        public Class[] Classes =
        {
            new Class{ Name="Alchemist" },
            new Class{ Name="Antipaladin" },
            new Class{ Name="Bard" },
            new Class{ Name="Bloodrager" },
            new Class{ Name="Cleric/Oracle" },
            new Class{ Name="Druid" },
            new Class{ Name="Inquisitor" },
            new Class{ Name="Magus" },
            new Class{ Name="Mesmerist" },
            new Class{ Name="Occultist" },
            new Class{ Name="Paladin" },
            new Class{ Name="Psychic" },
            new Class{ Name="Ranger" },
            new Class{ Name="Shaman" },
            new Class{ Name="Sorcerer/Wizard" },
            new Class{ Name="Spiritualist" },
            new Class{ Name="Summoner" },
            new Class{ Name="Unchained Summoner" },
            new Class{ Name="Witch" }
        };
        /// <summary>
        /// Ten levels, 0 through 9, stored as strings for LevelCell's "level" binding; the count
        /// matches SpellTracker's SpellCasts0 to SpellCasts9.
        /// </summary>
        public Level[] Levels =
        {
             new Level{ level="0" },
             new Level{ level="1" },
             new Level{ level="2" },
             new Level{ level="3" },
             new Level{ level="4" },
             new Level{ level="5" },
             new Level{ level="6" },
             new Level{ level="7" },
             new Level{ level="8" },
             new Level{ level="9" }
        };
    }
}
