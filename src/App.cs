using CCforPathfinder.Models;
using CCforPathfinder.Pages;
using CCforPathfinder.Tables;
using Xamarin.Forms;

namespace CCforPathfinder
{
    /// <summary>
    /// Opens the database at the path the platform gives and shows the menu; the spell table is
    /// filled from the bundled files on the first start.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Set by each platform from its screen before the pages are built.
        /// </summary>
        public static int ScreenWidth;

        public static LocalDatabase Database;

        /// <summary>
        /// No ad service is part of this build, so there is no real ad unit id here.
        /// </summary>
        public static string globalAdUnitId = "";

        public App(string dbPath)
        {
            Database = new LocalDatabase(dbPath);
            Database.CreateTablesAsync();
            MainPage = new NavigationPage(new MenuPage());
        }

        protected override async void OnStart()
        {
            if (await Database.GetCountAsync<Spell>() == 0)
                await new TableBuilder().BuildSpellsTable();
        }
    }
}
