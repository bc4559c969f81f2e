/*
 * Walks the app end to end through the Phone host: each test starts on a fresh copy of the filled
 * database, clicks buttons and taps rows by the numbers Screen gives them, and checks the shown
 * page, its rows and the stored records. Button and row numbers start at 1 and are renumbered on
 * every Screen call, so a number only means something for the page on which it is used.
 */
using System.Linq;
using CCforPathfinder.Data;
using CCforPathfinder.Models;
using Host;
using Xamarin.Forms;
using Xunit;

namespace CCforPathfinder.Tests
{
    /// <summary>
    /// One test a job, driven as a user would through the host.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Reads the whole spell table again on each use, blocking on the task, so the expected
        /// lists follow the stored order.
        /// </summary>
        static Spell[] Spells => App.Database.GetAllAsync<Spell>().Result.ToArray();

        /// <summary>
        /// Expected rows for one class entry: Classes is split on comma-space and an entry matches
        /// when it begins with the given text, so a trailing space, as in "summoner ", makes the
        /// class name end there and accepts any level.
        /// </summary>
        static string[] Rows(string classAndLevel) =>
            Spells.Where(s => s.Classes.Split(", ").Any(c => c.StartsWith(classAndLevel))).Select(Use.Row).ToArray();

        [Fact]
        public void Start_fills_a_fresh_database_and_shows_the_menu()
        {
            // A new empty file rather than Use.Start, so this test sees OnStart fill the spell
            // table itself.
            Phone.Start(Use.NewFile());
            Assert.Equal("MenuPage", Use.Page);
            Assert.Equal(2859, App.Database.GetCountAsync<Spell>().Result);
            Phone.Click(1);
            Assert.Equal("ClassesView", Use.Page);
            Assert.Equal(new DataLists().Classes.Select(c => c.Name), Use.Rows());
            Assert.Equal(19, Use.Rows().Length);
        }

        [Fact]
        public void Browsing_a_class_and_level_lists_its_spells_once_or_says_there_are_none()
        {
            Use.Start();
            Phone.Click(1);
            // Row 15 of the classes list and then row 4 of its levels are expected to reach the
            // sorcerer/wizard level 3 list checked below.
            Phone.Tap(15);
            Phone.Tap(4);
            Assert.Equal("ItemList", Use.Page);
            Assert.NotEmpty(Rows("sorcerer/wizard 3"));
            Assert.Equal(Rows("sorcerer/wizard 3"), Use.Rows());

            Phone.Back();
            Phone.Back();
            Phone.Tap(1);
            // Two backs return to the classes list; the first class then opens and its first level
            // has no spells, so an alert is written instead of a page being pushed.
            Assert.Contains("There are no spells for this class at this level.", Use.Said(() => Phone.Tap(1)));
            Assert.Equal("SpellLevelsView", Use.Page);
        }

        [Fact]
        public void All_spells_and_all_spells_of_one_class()
        {
            Use.Start();
            Phone.Click(1);
            Phone.Click(1);
            Assert.Equal(Spells.Select(Use.Row), Use.Rows());

            Phone.Back();
            Phone.Tap(17);
            Phone.Click(1);
            Assert.Equal(Rows("summoner "), Use.Rows());
        }

        [Fact]
        public void Search_filters_by_name_and_blank_text_brings_all_back()
        {
            Use.Start();
            Phone.Click(1);
            Phone.Click(1);
            // Typed in upper case yet compared with a mixed-case Contains, so the search is
            // expected to ignore case.
            Phone.Type("SPELL 28");
            Assert.Equal(Spells.Where(s => s.Name.Contains("Spell 28")).Select(Use.Row), Use.Rows());
            Assert.Equal(71, Use.Rows().Length);
            // A lone space counts as blank and restores the full list.
            Phone.Type(" ");
            Assert.Equal(2859, Use.Rows().Length);
        }

        [Fact]
        public void Spell_page_shows_the_fields_with_their_defaults()
        {
            Use.Start();
            Phone.Click(1);
            Phone.Click(1);
            Phone.Tap(1);
            Assert.Equal("SpellPage", Use.Page);
            // Index 0 is the "== PageName" heading Screen writes, so index 1 is the first line of
            // the page itself.
            Assert.Equal("Spell 1", Use.Lines()[1]);
            Assert.Equal("Abjuration", Use.After("School"));
            Assert.Equal("alchemist 1", Use.After("Classes"));
            Assert.Equal("None", Use.After("Area"));
            Assert.Equal("None", Use.After("Saving Throw"));
            Assert.Equal("No", Use.After("Spell Resistance"));
            Assert.Equal("None", Use.After("Target"));
        }

        [Fact]
        public void A_spell_tapped_in_a_filtered_list_opens_with_its_values_capitalised_and_padded()
        {
            Use.Start();
            Phone.Click(1);
            Phone.Click(1);
            Phone.Type("spell 40");
            Phone.Tap(1);
            Assert.Equal("Spell 40", Use.Lines()[1]);
            Assert.Equal("Will negates", Use.After("Saving Throw"));
            Assert.Equal("Yes", Use.After("Spell Resistance"));
            Assert.Equal("10-ft. burst", Use.After("Area"));
            Assert.Equal("one creature", Use.After("Target"));
            Assert.Equal("V, S", Use.After("Components"));

            Phone.Back();
            Phone.Type("spell 80");
            Phone.Tap(1);
            Assert.Equal("V ", Use.After("Components"));
        }

        [Fact]
        public void Creating_a_character_stores_empty_slots_and_lists_it()
        {
            Use.Start();
            Phone.Click(2);
            Phone.Click(1);
            Phone.Type("Aria");
            Phone.Click(1);
            Assert.Equal("CharactersPage", Use.Page);
            Assert.Equal(new[] { "Aria" }, Use.Rows());
            var aria = Use.Stored("Aria");
            // A new character holds 40 empty slots, each -1, and no casts at any level.
            Assert.Equal(Enumerable.Repeat(-1, 40), aria.PreparedSpells);
            Assert.Equal(0, aria.SpellCasts0 + aria.SpellCasts1 + aria.SpellCasts2 + aria.SpellCasts3 + aria.SpellCasts4 + aria.SpellCasts5 + aria.SpellCasts6 + aria.SpellCasts7 + aria.SpellCasts8 + aria.SpellCasts9);

            // Creating again without typing a name must leave the list page showing and still only
            // one stored character.
            Phone.Click(1);
            Phone.Click(1);
            Assert.Equal("CharactersPage", Use.Page);
            Assert.Equal(1, App.Database.GetCountAsync<SpellTracker>().Result);
        }

        [Fact]
        public void Opening_a_character_shows_its_name_counters_and_prepared_spells()
        {
            Use.Start();
            App.Database.InsertAsync(new SpellTracker { Name = "Aria", PreparedSpellsString = "[-1]" }).Wait();
            Use.Character("Bran", 4, 9);
            Phone.Tap(2);
            Assert.Equal("CharacterPage", Use.Page);
            Assert.Equal("Bran", Use.Lines()[1]);
            for (var level = 1; level <= 9; level++)
                Assert.Contains("Lvl " + level + " SpellCasts: 0", Use.Lines());
            // Prepared IDs 4 and 9 are expected to show as Spell 5 and Spell 10, and the -1 slots
            // give no row.
            Assert.Equal(new[] { "Spell 5 | Click for more information.", "Spell 10 | Click for more information." }, Use.Rows());
        }

        [Fact]
        public void Plus_and_minus_track_casts_and_never_go_below_zero()
        {
            Use.Start();
            Use.Character("Cora");
            Phone.Tap(1);
            // Button 10 is the level 1 plus and button 9 the level 1 minus, as the counts checked
            // after them show; the second minus tests the floor at zero.
            Phone.Click(10);
            Assert.Contains("Lvl 1 SpellCasts: 1", Use.Lines());
            Assert.Equal(1, Use.Stored("Cora").SpellCasts1);
            Phone.Click(9);
            Phone.Click(9);
            Assert.Contains("Lvl 1 SpellCasts: 0", Use.Lines());
            Assert.Equal(0, Use.Stored("Cora").SpellCasts1);
        }

        [Fact]
        public void Adding_a_spell_appends_it_and_a_full_list_refuses()
        {
            Use.Start();
            Use.Character("Dax", 5);
            Phone.Tap(1);
            // Button 20 starts adding a spell; the three taps pick a class, a level and a spell,
            // and button 1 on SpellPageSS puts it after the spells already prepared.
            Phone.Click(20);
            Phone.Tap(2);
            Phone.Tap(2);
            Phone.Tap(1);
            Assert.Equal("SpellPageSS", Use.Page);
            Phone.Click(1);
            Assert.Equal(new[] { 5, 1, -1 }, Use.Stored("Dax").PreparedSpells.Take(3));
            Phone.Back();
            Phone.Back();
            Phone.Back();
            Assert.Equal("CharacterPage", Use.Page);
            Assert.Equal(new[] { "Spell 6", "Spell 2" }, Use.Rows().Select(r => r.Split(" | ")[0]));

            Phone.Back();
            Phone.Back();
            // IDs 0 to 38 fill 39 of the 40 slots, and that is already expected to be refused as
            // too many.
            Use.Character("Full", Enumerable.Range(0, 39).ToArray());
            Phone.Tap(2);
            Assert.Contains("You have too many spells. Please delete some before adding more.", Use.Said(() => Phone.Click(20)));
            Assert.Equal("CharacterPage", Use.Page);
        }

        [Fact]
        public void Removing_a_prepared_spell_moves_the_later_ones_up()
        {
            Use.Start();
            Use.Character("Eve", 3, 7, 9);
            Phone.Tap(1);
            Phone.Tap(2);
            Assert.Equal("SpellPageDS", Use.Page);
            Phone.Click(1);
            Assert.Equal(new[] { 3, 9, -1 }, Use.Stored("Eve").PreparedSpells.Take(3));
            Assert.Equal("CharacterPage", Use.Page);
            // Three pages, menu, characters and character, show the removal went back to the
            // existing character page rather than pushing a new one.
            Assert.Equal(3, Phone.Navigation.Navigation.NavigationStack.Count);
            Assert.Equal(new[] { "Spell 4", "Spell 10" }, Use.Rows().Select(r => r.Split(" | ")[0]));

            Phone.Tap(1);
            var delete = ((StackLayout)((ContentPage)Phone.CurrentPage).Content).Children.OfType<Button>().Single();
            // Two clicks in one UI pass, before any continuation runs, must still remove only one
            // spell and leave a single character page on the stack.
            Phone.Ui.Run(() => { delete.SendClicked(); delete.SendClicked(); });
            Assert.Equal(new[] { 9, -1 }, Use.Stored("Eve").PreparedSpells.Take(2));
            Assert.Equal("CharacterPage", Use.Page);
            Assert.Equal(3, Phone.Navigation.Navigation.NavigationStack.Count);
        }

        [Fact]
        public void Deleting_a_character_asks_first()
        {
            Use.Start();
            Use.Character("Finn");
            Phone.Tap(1);
            // The confirm reads "n", so the character is kept; the "y" below deletes it and
            // returns to the list.
            Use.Said(() => Phone.Click(19), "n\n");
            Assert.Equal("CharacterPage", Use.Page);
            Assert.NotNull(Use.Stored("Finn"));
            Use.Said(() => Phone.Click(19), "y\n");
            Assert.Equal("CharactersPage", Use.Page);
            Assert.Empty(Use.Rows());
            Assert.Null(Use.Stored("Finn"));
        }
    }
}
