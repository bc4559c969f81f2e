/*
 * A spell row stored by SQLite, with an auto-assigned integer key and text columns for its rule
 * attributes. The two [Ignore] properties, a grouped spell collection and a one-letter sort key,
 * live only in memory.
 */
using System;

using CCforPathfinder.Tables;
using System.Collections.ObjectModel;
using SQLite;

namespace CCforPathfinder.Models
{
    public class Spell
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ShortDescription { get; set; }
        public string CastTime { get; set; }
        public string School { get; set; }
        public string Components { get; set; }
        public string Duration { get; set; }
        public string Range { get; set; }
        public string Target { get; set; }
        public string SavingThrow { get; set; }
        public string SpellResistance { get; set; }
        public string Area { get; set; }
        public string Classes { get; set; }


        [Ignore]
        public ObservableCollection<Grouping<string, Spell>> SpellsGrouped { get; set; }

        [Ignore]
        public string NameSort
        {
            get
            {
                // A null, empty or whitespace name gives "?"; otherwise the result is the first
                // character uppercased, so "fireball" gives "F".
                if (string.IsNullOrWhiteSpace(Name) || Name.Length == 0)
                    return "?";
                return Name[0].ToString().ToUpper();
            }
        }
    }

}
