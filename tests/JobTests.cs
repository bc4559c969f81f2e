using System.Linq;
using CCforPathfinder.Data;
using CCforPathfinder.Models;
using Host;
using Xunit;

namespace CCforPathfinder.Tests
{
    /// <summary>
    /// One test a job, driven as a user would through the host.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_fills_a_fresh_database_and_shows_the_menu()
        {
            Phone.Start(Use.NewFile());
            Assert.Equal("MenuPage", Use.Page);
            Assert.Equal(2859, App.Database.GetCountAsync<Spell>().Result);
            Phone.Click(1);
            Assert.Equal("ClassesView", Use.Page);
            Assert.Equal(new DataLists().Classes.Select(c => c.Name), Use.Rows());
            Assert.Equal(19, Use.Rows().Length);
        }
    }
}
