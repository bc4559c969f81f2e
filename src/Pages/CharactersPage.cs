/*
 * Lists the stored SpellTracker records as characters. Tapping one opens its CharacterPage, and a
 * button opens CharacterCreationPage. Every time the page appears, it reads every SpellTracker
 * from App.Database and binds them to the list. The tap handler then finds the chosen record in
 * that bound list before it navigates.
 */
using System;
using System.Collections.Generic;
using CCforPathfinder.Services;
using CCforPathfinder.Models;
using Xamarin.Forms;
using CCforPathfinder.Cells;

namespace CCforPathfinder.Pages
{
    public class CharactersPage : ContentPage
    {
        ListView listView;
        DialogService dialogService;

        public CharactersPage(List<SpellTracker> data, List<Spell> spells)
        {
            listView = new ListView();
            dialogService = new DialogService();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            BackgroundImage = "parchment.png";

            Button btnNewCharacter = new Button()
            {
                Text = "Create a new character",
                BackgroundColor = Color.FromRgba(0, 0, 0, 40)
            };
            btnNewCharacter.Clicked += (sender, e) => newCharacterButtonClicked(sender, e);

            listView.ItemTemplate = new DataTemplate(typeof(ClassCell));
            // This lambda captures the constructor's data and spells, and it passes spells on
            // unchanged to CharacterPage.
            listView.ItemSelected += (sender, e) => CharacterClicked(sender, e, data, spells);

            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(listView);
            stackLayout.Children.Add(btnNewCharacter);
            Content = stackLayout;
        }

        async void newCharacterButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new CharacterCreationPage());
        }

        async void CharacterClicked(object sender, SelectedItemChangedEventArgs args, List<SpellTracker> data, List<Spell> spells)
        {
            // Returns when the selection is null, so no page is pushed for an empty selection.
            if ((sender as ListView).SelectedItem == null)
            {
                return;
            }
            if (data.Count == 0)
            {
                data = await App.Database.GetAllAsync<SpellTracker>();
            }
            // Once OnAppearing has bound the list, the displayed list replaces data. Either the
            // constructor list or the database refill above is then overridden.
            if (listView.ItemsSource != null)
            {
                data = (List<SpellTracker>)listView.ItemsSource;
            }
            // IndexOf gives -1 when the tapped item is not in the displayed list. In that case the
            // first record, index 0, is opened instead.
            int index = (listView.ItemsSource as List<SpellTracker>).IndexOf(args.SelectedItem as SpellTracker);
            if (index == -1)
            {
                index = 0;
            }
            await Navigation.PushAsync(new CharacterPage(data[index], spells));
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            List<SpellTracker> data = await App.Database.GetAllAsync<SpellTracker>();
            listView.ItemsSource = data;
            dialogService.DismissLoadingMessage();
        }
    }
}
