/*
 * Tests parts directly rather than through page navigation: the DialogService against console
 * input and output, LocalDatabase calls on a file of its own, and the first-letter grouping with
 * its header cell. The loading and toast steps run inside Phone.Ui.Run so any work they post
 * finishes before their output is read.
 */
using System.IO;
using System.Linq;
using CCforPathfinder.Cells;
using CCforPathfinder.Models;
using CCforPathfinder.Services;
using CCforPathfinder.Tables;
using Host;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace CCforPathfinder.Tests
{
    /// <summary>
    /// The parts that no page reaches on its own: the dialog service's held-back toast and
    /// answers, the database calls the pages don't make, and the grouping by first letter.
    /// </summary>
    public class PartTests
    {
        [Fact]
        public void Dialog_service_holds_a_toast_back_while_loading_and_returns_answers()
        {
            Use.Start();
            var dialogs = new DialogService();
            // The toast is asked for while the loading message is up, so nothing of it may reach
            // the console yet; dismissing the loading message is what writes it, with a Dismiss
            // action.
            var said = Use.Said(() => Phone.Ui.Run(() =>
            {
                dialogs.ShowLoadingMessage("Loading");
                dialogs.Toast("Saved");
            }));
            Assert.DoesNotContain("Saved", said);
            Assert.Contains("(toast) Saved [Dismiss]", Use.Said(() => Phone.Ui.Run(dialogs.DismissLoadingMessage)));

            bool answer = false;
            Use.Said(() => answer = dialogs.ConfirmAsync("Sure?").Result, "y\n");
            Assert.True(answer);
            Use.Said(() => answer = dialogs.ConfirmAsync("Sure?").Result, "n\n");
            Assert.False(answer);
            Use.Said(() => answer = dialogs.PromptAsync("Name?", "New").Result, "Aria\n");
            Assert.True(answer);
            // No answer leaves the input at its end, which the prompt treats as Cancel.
            Use.Said(() => answer = dialogs.PromptAsync("Name?", "New").Result);
            Assert.False(answer);
        }

        [Fact]
        public void Database_counts_pages_inserts_deletes_clears_and_drops()
        {
            // A database on its own file, with no App started, so only the rows inserted here
            // exist.
            var database = new LocalDatabase(Use.NewFile());
            database.CreateTablesAsync();
            var spells = new[] { "Alarm", "Bless", "Curse" }.Select((name, i) => new Spell { ID = i + 1, Name = name, School = i == 1 ? "enchantment" : "abjuration" }).ToArray();
            Assert.Equal(3, database.InsertAllAsync(spells).Result);
            Assert.Equal(2, database.GetCountAsync<Spell>(s => s.School == "abjuration").Result);
            // The two numbers are expected to skip one row and take one, giving the second spell;
            // with the filter below, the first abjuration match is skipped.
            Assert.Equal(new[] { "Bless" }, database.GetAllAsync<Spell>(1, 1).Result.Select(s => s.Name));
            Assert.Equal(new[] { "Curse" }, database.GetAllAsync<Spell>(s => s.School == "abjuration", 1, 20).Result.Select(s => s.Name));

            // ID 9 is not stored, so only two of the three deletes count.
            Assert.Equal(2, database.DeleteAllAsync(new[] { spells[0], new Spell { ID = 9 }, spells[2] }).Result);
            Assert.Equal(new[] { "Bless" }, database.GetAllAsync<Spell>().Result.Select(s => s.Name));

            database.InsertAsync(new SpellTracker { Name = "Aria", PreparedSpellsString = "[-1]" }).Wait();
            Assert.Equal(1, database.ClearTableAsync<SpellTracker>().Result);
            Assert.Equal(0, database.GetCountAsync<SpellTracker>().Result);

            database.DropTablesAsync().Wait();
            // After the drop the table is gone, and even a count fails with SQLiteException.
            Assert.Throws<SQLiteException>(() => database.GetCountAsync<Spell>().GetAwaiter().GetResult());
        }

        [Fact]
        public void Spells_group_under_their_first_letter_and_the_header_shows_it()
        {
            Use.Start();
            // Names differing in case share the key F, and a blank name falls under ?, as the
            // expected keys show; group order follows the input.
            var spells = new[] { new Spell { Name = "fireball" }, new Spell { Name = "Fly" }, new Spell { Name = " " } };
            var groups = spells.GroupBy(s => s.NameSort).Select(g => new Grouping<string, Spell>(g.Key, g)).ToArray();
            Assert.Equal(new[] { "F", "?" }, groups.Select(g => g.Key));
            Assert.Equal(spells.Take(2), groups[0]);

            var header = new ItemListHeaderCell { BindingContext = groups[0] };
            Assert.Equal("F", ((Label)((StackLayout)header.View).Children[0]).Text);
        }
    }
}
