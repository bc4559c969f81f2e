/*
 * Builds the two-button start page and, on a click, reads the needed rows from App.Database and
 * pushes the matching page onto the navigation stack. App must have set App.Database before either
 * button is clicked, since both handlers read it directly.
 */
using System;
using CCforPathfinder.Models;
using CCforPathfinder.Services;
using CCforPathfinder.Views;
using Xamarin.Forms;

namespace CCforPathfinder.Pages
{
    /// <summary>
    /// First page of the app and root of the navigation stack: opens the spell browser or the
    /// list of characters.
    /// </summary>
    public class MenuPage : ContentPage
    {
        DialogService dialogService;

        public MenuPage()
        {
            dialogService = new DialogService();
            // On Android the bar is hidden, so this root page shows no title bar there; other
            // platforms keep it.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            BackgroundImage = "parchment.png";

            // The integer overload of FromRgba works on a 0 to 255 scale, so an alpha of 40 gives
            // a faint black, about 16 percent opaque, over the parchment.
            Button btnSpells = new Button { Text = "Spells", FontSize = 20, BackgroundColor = Color.FromRgba(0, 0, 0, 40) };
            btnSpells.Clicked += (sender, e) => SpellsClicked(sender, e);
            Button btnCharacters = new Button { Text = "Characters", FontSize = 20, BackgroundColor = Color.FromRgba(0, 0, 0, 40) };
            btnCharacters.Clicked += (sender, e) => CharactersClicked(sender, e);

            StackLayout stackLayout = new StackLayout { Spacing = 5 };
            stackLayout.Children.Add(btnSpells);
            stackLayout.Children.Add(btnCharacters);
            Content = stackLayout;
        }

        // The loading message stays up until the opened page appears and dismisses it.
        async void SpellsClicked(object sender, EventArgs args)
        {
            dialogService.ShowLoadingMessage("Loading spells...");
            var spells = await App.Database.GetAllAsync<Spell>();
            await Navigation.PushAsync(new ClassesView(spells));
        }

        async void CharactersClicked(object sender, EventArgs args)
        {
            dialogService.ShowLoadingMessage("Loading characters...");
            // Both tables are read before the push, so the characters page is handed the spells as
            // well as the characters.
            var characters = await App.Database.GetAllAsync<SpellTracker>();
            var spells = await App.Database.GetAllAsync<Spell>();
            await Navigation.PushAsync(new CharactersPage(characters, spells));
        }
    }
}
