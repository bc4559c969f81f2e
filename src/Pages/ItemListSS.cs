/*
 * Shows a searchable spell list like ItemList, but it carries a SpellTracker through to the page
 * it opens. A tap sends the chosen Spell and that same tracker to SpellPageSS. Search text filters
 * the displayed list by spell name, and clearing the text restores the full list. An empty spell
 * list is replaced by a centred "No Spells Available." label on a light gray background.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CCforPathfinder.Models;
using CCforPathfinder.Cells;
using CCforPathfinder.Services;

namespace CCforPathfinder.Pages
{
    public class ItemListSS : ContentPage
    {
        SearchBar searchBar;
        ListView listView;

        public ItemListSS(List<Spell> data, SpellTracker spellTracker)
        {
            searchBar = new SearchBar()
            {
                HeightRequest = 50
            };
            listView = new ListView();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            BackgroundImage = "parchment.png";

            listView.ItemsSource = data;
            listView.ItemTemplate = new DataTemplate(typeof(SpellCell));
            listView.HasUnevenRows = true;

            // The SpellTracker from the constructor is captured here and passed with every
            // selection. The index comes from the full data list, so it stays valid while the
            // displayed list is a filtered copy.
            listView.ItemSelected += (sender, e) => SpellSelected(sender, e, data, data.IndexOf(listView.SelectedItem as Spell), spellTracker);
            searchBar.TextChanged += (sender, e) => SearchBar_OnTextChanged(sender, e, data);

            // With no spells, only the label is shown, and the list and search bar stay detached.
            if (data.Count != 0)
            {
                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(searchBar);
                stackLayout.Children.Add(listView);
                Content = stackLayout;
            }
            else
            {
                Label label = new Label()
                {
                    Text = "No Spells Available.",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 30
                };
                Content = label;
                BackgroundColor = Color.LightGray;
            }
        }

        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e, List<Spell> data)
        {
            listView.BeginRefresh();

            // Empty or whitespace-only search text shows all spells again.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listView.ItemsSource = data;
            }
            else
            {
                List<Spell> tempList = new List<Spell>();
                for (int i = 0; i < data.Count; i++)
                {
                    // Both the name and the query are lower-cased, so "mis" and "MIS" both keep a
                    // spell named "Magic Missile".
                    if (data[i].Name.ToLower().Contains(e.NewTextValue.ToLower()))
                    {
                        tempList.Add(data[i]);
                    }
                }
                listView.ItemsSource = tempList;
            }
            listView.EndRefresh();
        }

        async void SpellSelected(object sender, SelectedItemChangedEventArgs args, List<Spell> spells, int index, SpellTracker spellTracker)
        {
            // Setting SelectedItem to null after the push raises this event again with no
            // selection. Returning here prevents a duplicate SpellPageSS.
            if ((sender as ListView).SelectedItem == null)
            {
                return;
            }
            await Navigation.PushAsync(new SpellPageSS(spells[index], spellTracker));
            (sender as ListView).SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            // Dismisses the DialogService loading message each time the page appears.
            DialogService dialogService = new DialogService();
            base.OnAppearing();
            dialogService.DismissLoadingMessage();
        }
    }
}
