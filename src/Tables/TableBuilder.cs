/*
 * Rebuilds the spell table in the app database from thirteen CSV files embedded in the assembly,
 * one file per spell field. Each file is read whole and split into lines, and row i of every file
 * describes the same spell, so the files must stay aligned line for line. A loop walks rows 1 to
 * 2859, fills in blanks with defaults, capitalizes some fields, and inserts or replaces each spell
 * by ID. The method returns the spells that were in the database before this rebuild.
 */
using CCforPathfinder.Models;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace CCforPathfinder.Tables
{
    public class TableBuilder
    {
        public async Task<List<Spell>> BuildSpellsTable()
        {
            // This is read before any insert, so the returned list holds the database contents as
            // they were when the method was called, not the rebuilt rows.
            List <Spell> spells = await App.Database.GetAllAsync<Models.Spell>();

            //passing the resource paths
            var assembly = Assembly.GetExecutingAssembly();

            var stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.names.csv");
            var reader = new StreamReader(stream);
            var nameText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.area.csv");
            reader = new StreamReader(stream);
            var areaText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.castingTimes.csv");
            reader = new StreamReader(stream);
            var castingTimesText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.classes.csv");
            reader = new StreamReader(stream);
            var classesText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.components.csv");
            reader = new StreamReader(stream);
            var componentsText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.descriptions.csv");
            reader = new StreamReader(stream);
            var descriptionsText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.duration.csv");
            reader = new StreamReader(stream);
            var durationText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.range.csv");
            reader = new StreamReader(stream);
            var rangeText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.savingthrow.csv");
            reader = new StreamReader(stream);
            var savingthrowText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.school.csv");
            reader = new StreamReader(stream);
            var schoolText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.shortdescription.csv");
            reader = new StreamReader(stream);
            var shortdescriptionText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.spellresistances.csv");
            reader = new StreamReader(stream);
            var spellresistancesText = reader.ReadToEnd();

            stream = assembly.GetManifestResourceStream(
                "CCforPathfinder.Data.targets.csv");
            reader = new StreamReader(stream);
            var targetsText = reader.ReadToEnd();

            // StringSplitOptions.None keeps empty entries, so a blank field stays in its row
            // position and the files stay aligned. A file whose lines end only in "\n" would split
            // into one element.
            string[] nameArray = nameText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] areaArray = areaText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] castingTimesArray = castingTimesText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] classesArray = classesText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] componentsArray = componentsText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] descriptionsArray = descriptionsText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] durationArray = durationText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] rangeArray = rangeText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] savingthrowArray = savingthrowText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] schoolArray = schoolText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] shortdescriptionArray = shortdescriptionText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] spellresistancesArray = spellresistancesText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            string[] targetsArray = targetsText.Split(new[] { "\r\n" }, System.StringSplitOptions.None);

            // A single Spell instance is refilled on each pass. Every field is reassigned before
            // each insert, so no value from the previous row carries over.
            Spell newSpell = new Spell();

            // Row 0 of each file is skipped. Every array must have at least 2860 entries, or
            // indexing throws. IDs run from 0 to 2858 because ID is i - 1.
            for(int i=1; i<2860; i++)
            {
                newSpell.ID = i - 1;
                // Quote characters become spaces and are then trimmed, so "\"Acid Arrow\"" ends up
                // as Acid Arrow. Quotes inside the text remain as spaces.
                newSpell.Name = nameArray[i].Replace('\"', ' ').Trim();
                // The last row, 2859, always gets "None" without reading areaArray.
                if (i == 2859)
                    newSpell.Area = "None";
                else if (areaArray[i] == "")
                    newSpell.Area = "None";
                else
                    newSpell.Area = areaArray[i];
                newSpell.CastTime = castingTimesArray[i];
                newSpell.Classes = classesArray[i].Replace('\"', ' ').Trim();
                // A one-character entry gets a trailing space, so "V" is stored as "V ".
                if (componentsArray[i].Length == 1)
                    newSpell.Components = componentsArray[i] + " ";
                else
                    newSpell.Components = componentsArray[i];
                newSpell.Description = descriptionsArray[i];
                newSpell.Duration = durationArray[i];
                newSpell.Range = rangeArray[i];
                // The empty check must come before Substring, because Substring(0, 1) throws on an
                // empty string. A non-empty value gets a capital first letter, so "will negates"
                // becomes "Will negates".
                if (savingthrowArray[i] == "")
                    newSpell.SavingThrow = "None";
                else
                    newSpell.SavingThrow = savingthrowArray[i].Substring(0, 1).ToUpper() + savingthrowArray[i].Substring(1);
                // School has no empty check, so every school line in rows 1 to 2859 must have at
                // least one character.
                newSpell.School = schoolArray[i].Substring(0, 1).ToUpper() + schoolArray[i].Substring(1);
                if (shortdescriptionArray[i]=="")
                    newSpell.ShortDescription = "Click for more information.";
                else
                    newSpell.ShortDescription = shortdescriptionArray[i];
                // An empty spell resistance becomes "No". Otherwise the first letter is
                // capitalized, so "yes" becomes "Yes".
                if (spellresistancesArray[i] == "")
                    newSpell.SpellResistance = "No";
                else
                    newSpell.SpellResistance = spellresistancesArray[i].Substring(0, 1).ToUpper() + spellresistancesArray[i].Substring(1);
                // Rows 2857 to 2859 always get "None" without reading targetsArray.
                if (i > 2856)
                    newSpell.Target = "None";
                else if (targetsArray[i] == "")
                    newSpell.Target = "None";
                else
                    newSpell.Target = targetsArray[i];
                
                // Each insert is awaited before the next row is built. This matters because the
                // same Spell object is overwritten on the following pass.
                await App.Database.InsertOrReplaceAsync(newSpell);
          
            }

            return spells;

        }
    }
}
